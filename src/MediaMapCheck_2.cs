/*
 * Bridge piece that, on reaching the camera's x, places mediateMap[indexMediateMap + 1] at
 * posZenMediaMap and arms its MediateMap, which resumes segment placement.
 */
using UnityEngine;
public class MediaMapCheck_2 : MonoBehaviour {
	Map_Controller map_Controller;
	[HideInInspector]
	public bool checkZenMediateMap_2;

	// Use this for initialization
	void Start () {
		map_Controller = FindObjectOfType<Map_Controller> ();
	}

	// Update is called once per frame
	void Update () {
		// Reads the index already advanced by MediaMapCheck_1 and leaves it unchanged.
		if (transform.position.x <= Camera.main.transform.position.x && checkZenMediateMap_2) {
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].transform.position = map_Controller.posZenMediaMap.position;
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].GetComponent<MediateMap> ()._checkZenMap = true;
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].SetActive (true);
			checkZenMediateMap_2 = false;
		}
	}
}
