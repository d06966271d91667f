/*
 * Pools one shooter's bullets: each call takes the first inactive pooled object, places and
 * activates it, and hands the shot's force to its Bullet. Bullet.Bullet_Return gives it back by
 * deactivating it. With none free, there is no shot.
 */
using UnityEngine;

public class PoolManager : MonoBehaviour {
	public GameObject[] poolObjs;

	GameObject TakeObjPool(Vector3 pos){
		for (int i = 0; i < poolObjs.Length; i++) {
			if (!poolObjs [i].activeSelf) {
				poolObjs [i].transform.position = pos;
				return poolObjs [i];
			}
		}
		return null;
	}

	// Player, choppers, tanks and the UAV: an impulse from posShoot toward dir.
	public void GetObjPool(Vector3 pos, Quaternion rot, float force, Transform posShoot, Transform dir){
		GameObject obj = TakeObjPool (pos);
		if (obj == null)
			return;
		obj.transform.rotation = rot;
		obj.SetActive (true);
		Bullet bullet = obj.GetComponentInChildren<Bullet> ();
		bullet.speedBullet = force;
		bullet.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		bullet.MoveBullet (posShoot, dir);
	}

	// Laser bolts go left and RPG rockets along their tower's dirShoot, each by itself.
	public void GetObjPool_Laze(Vector3 pos, float force){
		GameObject obj = TakeObjPool (pos);
		if (obj == null)
			return;
		obj.SetActive (true);
		obj.GetComponentInChildren<Bullet> ().speedBullet = force;
	}

	public void GetObjPool_Sniper(Vector3 pos, Vector3 dirPos, float force){
		GameObject obj = TakeObjPool (pos);
		if (obj == null)
			return;
		obj.SetActive (true);
		Bullet bullet = obj.GetComponentInChildren<Bullet> ();
		bullet.speedBullet = force;
		bullet.dirBullet = (dirPos - pos).normalized;
	}
}
