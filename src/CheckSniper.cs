/*
 * When an object tagged Player enters this trigger, the parent Watch_Tower_Sniper's shoot flag is
 * set; this script never clears it.
 */
using UnityEngine;

public class CheckSniper : MonoBehaviour {


    Watch_Tower_Sniper watch_Tower_Sniper;
	void Start () {
        watch_Tower_Sniper = GetComponentInParent<Watch_Tower_Sniper>();
	}
	
	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            watch_Tower_Sniper.shoot = true;
        }
    }
}
