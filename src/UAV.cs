/*
 * Moves a UAV through three phases, all driven from Update. First it flies right until it touches
 * a trigger tagged "CheckStopUAV". It then shoots pooled bullets at the enemies that entered its
 * trigger, in the order they arrived, for skillPlayer.timeSkill_UAV seconds. Finally it climbs for
 * 1.5 seconds, deactivates and resets itself for reuse. The attack and departure phases share the
 * timer field, so each phase resets it to zero when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class UAV : MonoBehaviour {
	public GameObject shootEfect;
	private float timerShoot;
	private float timeRate;
	private PoolManager poolManager;
	private float forceBullet;
	public Transform posShoot;

	public GameObject gun;

	public float speed;
	private GameObject player;
	private SkillPlayer skillPlayer;
	private bool checkStopUAV;
	private bool _UAV_Attack;
	private bool _UAV_Gone;
	private float timer;
	private Vector3 posFirst;
	/// <summary>
	/// Enemies that entered the trigger, in arrival order; currentHittingEnemy indexes into it, and
	/// both are reset when the UAV leaves.
	/// </summary>
	private List<GameObject> enemys = new List<GameObject> ();
	private int indexEnemy;
	private int currentHittingEnemy;
	private bool hitting;
	private bool enemyDied;
	private UI_Manager uI_Manager;

	// Use this for initialization
	void Start () {
		posFirst = this.transform.position;
		checkStopUAV = false;
		player = GameObject.FindGameObjectWithTag ("Player");
		skillPlayer = FindObjectOfType<SkillPlayer> ();
		poolManager = this.GetComponent<PoolManager>();
		uI_Manager = FindObjectOfType<UI_Manager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!checkStopUAV) {
			UAV_Coming ();
		}
		// UAV_Attack can set _UAV_Gone in the same frame, so the departure branch below may start
		// running in that frame too.
		if (_UAV_Attack) {
			UAV_Attack ();

		}
		if (_UAV_Gone) {
			UAV_Gone ();
		}
	}

	public void UAV_Coming() {
		this.transform.Translate (Vector3.right * speed * Time.deltaTime);
	}

	public void UAV_Attack() {
		timer += Time.deltaTime;
		// hitting becomes true on the first enemy contact and stays true until the attack ends, so
		// no shots are fired before an enemy has entered.
		if (hitting) {
			UAV_Hit ();
			Debug.Log ("Attack");
		}

		// Example: with timeSkill_UAV of 5, the attack lasts until about 5 seconds of deltaTime
		// have been summed, then the UAV switches to departure.
		if (timer >= skillPlayer.timeSkill_UAV) {
			hitting = false;
			timer = 0;
			_UAV_Gone = true;
			_UAV_Attack = false;

		}
	}

	public void UAV_Gone() {
		this.transform.Translate (Vector3.up * speed * Time.deltaTime);
		timer += Time.deltaTime;
		if (timer >= 1.5f) {
			_UAV_Gone = false;
			timer = 0;
			// Disabling the object stops Update; the position, list, index and checkStopUAV resets
			// let the next activation start flying in again from posFirst.
			gameObject.SetActive (false);
			this.transform.position = posFirst;
			enemys.Clear ();
			currentHittingEnemy = 0;
			checkStopUAV = false;
			Invoke ("PanelSetAtive", 1f);
		}
	}
	void PanelSetAtive(){
		uI_Manager.panel_SkinAUV.SetActive (false);
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "CheckStopUAV") {
			checkStopUAV = true;
			_UAV_Attack = true;
		}
		if (other.gameObject.tag == "Enemy") {
			hitting = true;
			enemys.Add (other.gameObject);
			indexEnemy++;
		}

	}

	void UAV_Hit() {
		// Once every listed enemy has been passed, shooting stops until a new enemy enters.
		if (currentHittingEnemy >= enemys.Count)
			return;
		// An inactive enemy is skipped by moving to the next index, one enemy per frame.
		if (enemys [currentHittingEnemy].activeSelf) {
			shootEfect.SetActive (true);
			timerShoot += Time.deltaTime;
			// One bullet is fired each time timerShoot reaches timeRate, aimed at the current
			// enemy's transform.
			if (timerShoot >= timeRate) {
				poolManager.GetObjPool (posShoot.position, gun.transform.localRotation, forceBullet , posShoot , enemys[currentHittingEnemy].transform);
				timerShoot = 0;
			}
		} else {
			currentHittingEnemy++;
		}
	}
}
