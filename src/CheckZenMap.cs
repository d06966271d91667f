/*
 * Arms a map segment to raise Map_Controller.zenMap once when it reaches the camera's x, and
 * starts the bridge during a stage change.
 */
using UnityEngine;

public class CheckZenMap : MonoBehaviour {
	[HideInInspector]
	public bool checkZenMap;
	Map_Controller map_Controller;
	public bool isStartMap;
	// Use this for initialization
	void Awake () {
		map_Controller = FindObjectOfType<Map_Controller> ();
		// Non-start segments begin hidden and already armed.
		if (!isStartMap) {
			gameObject.SetActive (false);
			checkZenMap = true;
		} else
			checkZenMap = false;
	}

	// Update is called once per frame
	void Update () {
		if (transform.position.x <= Camera.main.transform.position.x && checkZenMap) {
			Map_Controller.zenMap = true;
			if (map_Controller.levelUp) {
				map_Controller.MediateMap ();
			}
			checkZenMap = false;
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "CheckDeleteMap") {
			// Re-arms and hides the segment at the CheckDeleteMap trigger, so Gen_Map can place it
			// again.
			checkZenMap = true;
			gameObject.SetActive (false);
		}
	}
}
