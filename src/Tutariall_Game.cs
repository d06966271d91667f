/*
 * Runs the first-run tutorial while the saved FirstTime value is 0, as it is when the key is
 * unset. Steps go shoot, shield, laser, EMP, kill all, then a keep-playing message. Each step
 * shows its panel until its condition is met, and the next starts only after Timer again reaches
 * 1. Other code advances most steps by clearing the public Interface flags.
 */
using UnityEngine;

public class Tutariall_Game : MonoBehaviour {
	int firstTimePlay;
	float Timer;

	public GameObject panel_TutShoot;
	bool isTut_Shoot;
	bool isMouseUp;

	[HideInInspector]
	public bool keepTut;
	public GameObject panel_TutShield;
	[HideInInspector]
	public bool isTut_Shield_Interface;
	bool isTut_Shield;

	public GameObject panel_TutLaser;
	[HideInInspector]
	public bool isTut_laser_Interface;
	bool isTut_Laser;


	public GameObject panel_TutEMP;
	[HideInInspector]
	public bool isTut_EMP_Interface;
	bool isTut_EMP;

	public GameObject[] enemyPlane;

	public GameObject panel_TutKillAll;
	[HideInInspector]
	public bool isTut_KillAll_Interface;
	bool isTut_KillAll;

	public GameObject panel_KeepPlaying;
	bool isKeepPlaying;
	bool zen = true;
	Vector3 posTouch;
	Vector3 posTouchFirst;
	Mana_Skin mana_Skin;
	float timerKeepPlaying;
	// Use this for initialization
	void Start () {
		firstTimePlay = PlayerPrefs.GetInt ("FirstTime");
		isTut_Shield_Interface = true;
		isTut_laser_Interface = true;
		isTut_EMP_Interface = true;
		isTut_KillAll_Interface = true;
		mana_Skin = FindObjectOfType<Mana_Skin> ();
		isTut_Shoot = true;
		zen = true;
	}

	private void FixedUpdate(){
		if (firstTimePlay == 0) {
			// Adds 0.02 per physics step, one second at Unity's default 50 steps per second; each
			// step's end resets it to 0.
			Timer += 0.02f;
			if (Timer >= 1) {
				if (isTut_Shoot) {
					Tut_Shoot ();
				} else if (isTut_Shield) {
					Tut_Shield ();
				} else if (isTut_Laser) {
					Tut_laser ();
				} else if (isTut_EMP && keepTut) {
					Tut_EMP ();
				} else if (isTut_KillAll && keepTut) {
					Tut_KillAll ();
				}
			}
			if (isKeepPlaying) {
				KeepPlaying ();
			}
		}
		isMouseUp = false;
	}

	// Input is read per rendered frame, so Update keeps a release for the next physics step, for
	// frames that run none.
	void Update(){
		if (Input.GetMouseButtonUp (0)) {
			isMouseUp = true;
		}
	}

	void Tut_Shoot(){
		panel_TutShoot.SetActive (true);
		// Only a release of the primary mouse button, this frame or one since the last step, ends
		// this step.
		if (Input.GetMouseButtonUp (0) || isMouseUp) {
			panel_TutShoot.SetActive (false);
			Timer = 0;
			isTut_Shield = true;
			isTut_Shoot = false;
		}
	}

	void Tut_Shield(){
		panel_TutShield.SetActive (true);
		if (!isTut_Shield_Interface) {
			panel_TutShield.SetActive (false);
			Timer = 0;
			isTut_Laser = true;
			isTut_Shield = false;
		}
	}

	void Tut_laser(){
		panel_TutLaser.SetActive (true);
		if (!isTut_laser_Interface) {
			panel_TutLaser.SetActive (false);
			Timer = 0;
			isTut_EMP = true;
			keepTut = false;
			isTut_Laser = false;
		}
	}

	void Tut_EMP(){
		panel_TutEMP.SetActive (true);
		// zen makes the two tutorial planes appear only once, though the panel is re-shown every
		// step.
		if (zen) {
			enemyPlane[0].SetActive (true);
			enemyPlane[1].SetActive (true);
			zen = false;
		}
		if (!isTut_EMP_Interface) {
			panel_TutEMP.SetActive (false);
			Timer = 0;
			keepTut = false;
			isTut_KillAll = true;
			isTut_EMP = false;
		}
	}

	void Tut_KillAll(){
		panel_TutKillAll.SetActive (true);
		if (!isTut_KillAll_Interface) {
			panel_TutKillAll.SetActive (false);
			Timer = 0;
			keepTut = false;
			isKeepPlaying = true;
			isTut_KillAll = false;
		}
	}

	void KeepPlaying(){
		timerKeepPlaying += 0.02f;
		panel_KeepPlaying.SetActive (true);
		// After 5 units, 250 steps, it hides the panel, fills mana to 100 and saves FirstTime as
		// 1, so later runs skip the tutorial.
		if (timerKeepPlaying >= 5) {
			panel_KeepPlaying.SetActive (false);
			Timer = 0;
			isKeepPlaying = false;
			mana_Skin.current_Mana = 100;
			PlayerPrefs.SetInt ("FirstTime", 1);
		}
	}
}
