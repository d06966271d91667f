/*
 * Spawn point that, on Start, finds the EnemyContain on the scene object named for its first true
 * type flag, checked in declaration order. When a CheckZenEnemy trigger enters, it passes this
 * transform to that container's GenEnemy and adds to Rada.countEnemy.
 */
using UnityEngine;

public class SpamAdvance : MonoBehaviour {
	public bool isTanksimple;
	public bool isTankAdvance;
	public bool isTankLaze;
	public bool isBoomEnemy;
	public bool isTowerWatcher_RPG;
	public bool isTowerWatcher_Sniper;
	public bool isNuclearMissel;
	
	EnemyContain enemyContain;
	// Use this for initialization
	void Start () {
		Instance ();
	}

	void Instance(){
		if (isTanksimple) {
			enemyContain = GameObject.Find ("EnemyTankSimple").GetComponent<EnemyContain> ();
		} else if (isTankAdvance) {
			enemyContain = GameObject.Find ("EnemyTankAdvance").GetComponent<EnemyContain> ();
		} else if (isTankLaze) {
			enemyContain = GameObject.Find ("EnemyTank_Laze").GetComponent<EnemyContain> ();
		} else if (isBoomEnemy) {
			enemyContain = GameObject.Find ("EnemyBoom").GetComponent<EnemyContain> ();
		} else if (isTowerWatcher_RPG) {
			enemyContain = GameObject.Find ("TowerWatchE_RPG").GetComponent<EnemyContain> ();
		} else if (isTowerWatcher_Sniper) {
			enemyContain = GameObject.Find ("TowerWatchE_Sniper").GetComponent<EnemyContain> ();
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		// Nuclear missile points use no container: a CheckZenNuclearMissle trigger sets
		// ControllerNuclearEnemy.checkZen instead.
		if (!isNuclearMissel) {
			if (other.gameObject.tag == "CheckZenEnemy") {
				enemyContain.GenEnemy (gameObject.transform);
				Rada.countEnemy++;
			}
		} else {
			if (other.gameObject.tag == "CheckZenNuclearMissle") {
				ControllerNuclearEnemy.checkZen = true;
				Rada.countEnemy++;
			}
		}
	}
}
