/*
 * Sniper tower that reuses the base tower's pool and Update but fires only when other code sets
 * shoot, aiming from posShoot toward posDirCheckSniper.
 */
using UnityEngine;
using System.Collections;

public class Watch_Tower_Sniper : Watch_Tower_RPG {
	[HideInInspector]
	public bool shoot;
	public Transform posDirCheckSniper;
	private GameObject player;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	/// <summary>
	/// No timer here: a coroutine starts every frame and fires once per setting of shoot, then
	/// clears it.
	/// </summary>
	protected override void Attack(){
		StartCoroutine (_Shoot ());
	}

	IEnumerator _Shoot(){
		if (shoot) {
			poolBullet.GetObjPool_Sniper (posShoot.position, posDirCheckSniper.position, forceShoot);
			shoot = false;
		}
		yield return new WaitForSeconds (0.2f);
	}
}
