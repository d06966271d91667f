/*
 * Deactivates any object tagged BackGround that enters this trigger collider.
 */
using UnityEngine;

public class CheckDeleteMap : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "BackGround") {
			other.gameObject.SetActive (false);
		}
	}
}
