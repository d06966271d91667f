/*
 * Moves this object down by 1.7 units once, in Awake.
 */
using UnityEngine;

public class SetPositonObject : MonoBehaviour {

	void Awake () {
		transform.position = new Vector3 (transform.position.x, transform.position.y - 1.7f, transform.position.z);
	}
}
