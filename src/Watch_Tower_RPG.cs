/*
 * Tower enemy that, besides the EnemyData base update, fires through its PoolManager from posShoot
 * at a fixed interval; subclasses override Attack or Shoot.
 */
using UnityEngine;
using System.Collections;

public class Watch_Tower_RPG : EnemyData {

	public Transform posShoot;
	public Transform posShootDir;
	public float forceShoot;
	[HideInInspector]
	public Vector3 dirShoot;
	public float timeSpaceAttack = 4f;
	protected float timer;

	protected PoolManager poolBullet;

	// Use this for initialization
	void Awake () {
		dirShoot = posShootDir.position - posShoot.position;
	}
	
	protected override void Start () {
		base.Start ();
		poolBullet = GetComponent<PoolManager> ();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
		Attack ();
	}

	protected virtual void Attack(){
		timer += Time.deltaTime;
		// Resetting timer to 0 drops any overshoot, so with timeSpaceAttack at 4 a shot comes
		// about every 4 seconds of frame time.
		if (timer >= timeSpaceAttack) {
			timer = 0f;
			StartCoroutine (Shoot ());
		}
	}

	protected virtual IEnumerator Shoot(){
		poolBullet.GetObjPool_Laze (posShoot.position, forceShoot);
		yield return new WaitForSeconds (0.2f);
	}
}
