/*
 * Last bridge piece: once armed and past the camera's x, it clears levelUp and raises zenMap so
 * Map_Controller places the new stage's first segment.
 */
using UnityEngine;

public class MediateMap : MonoBehaviour {
	Map_Controller map_Controller;
	[HideInInspector]
	public bool _checkZenMap;
	// Use this for initialization
	void Start () {
		map_Controller = FindObjectOfType<Map_Controller> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x <= Camera.main.transform.position.x && _checkZenMap) {
			map_Controller.levelUp = false;
			Map_Controller.zenMap = true;
			_checkZenMap = false;
		}
	}
}
