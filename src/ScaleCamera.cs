/*
 * Sets the orthographic camera size once so the 1280x800, 30-pixels-per-unit layout fits the
 * screen width.
 */
using UnityEngine;

public class ScaleCamera : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		int _pixel2Unit = 30;
		float _screenAspect = (float)Screen.width / Screen.height;
		float _nativeWidth = 1280f;
		float _nativeHeight = 800f;
		float _targetAspect = _nativeWidth / _nativeHeight;

		if (_screenAspect >= _targetAspect) {
			Camera.main.orthographicSize = _nativeHeight / 4f / _pixel2Unit;
		} else {
			// Narrower screens grow the size: 4:3 gives 1.6 / 1.333 = 1.2, so 6.67 becomes 8.
			float _scalewidth = _targetAspect / _screenAspect;
			Camera.main.orthographicSize = _nativeHeight / 4f / _pixel2Unit * _scalewidth;
		}
	}
}
