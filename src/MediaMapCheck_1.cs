/*
 * Bridge piece that, on reaching the camera's x, places the next piece with its MediaMapCheck_2
 * armed, places the next-stage background, and advances the shared indexMediateMap.
 */
using UnityEngine;

public class MediaMapCheck_1 : MonoBehaviour {
	[HideInInspector]
	public bool checkZenMediateMap_1;
	Map_Controller map_Controller;
	// Use this for initialization
	void Start () {
		map_Controller = FindObjectOfType<Map_Controller> ();
	}

	// Update is called once per frame
	void Update () {
		if (transform.position.x <= Camera.main.transform.position.x && checkZenMediateMap_1) {
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].transform.position = map_Controller.posZenMediaMap.position;
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].GetComponent<MediaMapCheck_2> ().checkZenMediateMap_2 = true;
			map_Controller.mediateMap [Map_Controller.indexMediateMap + 1].SetActive (true);
			map_Controller.backGroundmapNext [Map_Controller.indexBackGroundMapNext].transform.position = map_Controller.posZenBackGround.transform.position;
			map_Controller.backGroundmapNext [Map_Controller.indexBackGroundMapNext].SetActive (true);
			// Incremented after use, so from 2 this places piece 3, and MediaMapCheck_2 on piece 3
			// later reads 3 and places piece 4.
			Map_Controller.indexMediateMap++;
			checkZenMediateMap_1 = false;
		}
	}
}
