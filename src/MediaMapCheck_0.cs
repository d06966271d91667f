/*
 * On a bridge piece, once it reaches the camera's x, places the next bridge piece at
 * posZenMediaMap and arms its MediateMap, which ends the stage change.
 */
using UnityEngine;

public class MediaMapCheck_0 : MonoBehaviour {
	[HideInInspector]
	public bool checkZenMediateMap_0;
	Map_Controller map_Controller;

	// Use this for initialization
	void Start () {
		map_Controller = FindObjectOfType<Map_Controller> ();
	}

	// Update is called once per frame
	void Update () {
		// The flag makes this run once per placement; Map_Controller.MediateMap sets it.
		if (transform.position.x <= Camera.main.transform.position.x && checkZenMediateMap_0) {
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].transform.position = map_Controller.posZenMediaMap.position;
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].GetComponent<MediateMap> ()._checkZenMap = true;
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].SetActive (true);
			checkZenMediateMap_0 = false;
		}
	}
}
