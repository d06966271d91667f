/*
 * Scrolls this object left by speed units per second.
 */
using UnityEngine;

public class MoveMap : MonoBehaviour {

	public float speed;
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.left * speed * Time.deltaTime);
	}
}
