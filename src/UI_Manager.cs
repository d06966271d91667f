/*
 * Runs the in-game HUD. Each frame it copies Player and Mana_Skin values into text and fill bars,
 * and it locks or unlocks skill buttons by showing or hiding a cover panel over each one. Skill
 * buttons spend mana and raise flags on SkillPlayer. SkillPlayer reports back through its *IsOver
 * flags, and this class then animates the matching bar back up and clears the flag. Pause, resume,
 * restart, quit, the game-over summary and a sound toggle stored in PlayerPrefs under "IsSound"
 * are handled here too.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_Manager : MonoBehaviour {

	Player player;
	SkillPlayer skillPlayer;
	public GameObject panel_SkinShield;
	public GameObject panel_SkinLaze;
	public Image value_SkinLaser;
	public Image value_SkillShiled;
	public Image value_Shiled_Im;
	public GameObject panel_SkinKillAll;
	public Image value_SkinKillAll;
	public AudioClip killAllAudi;
	public GameObject panel_SkinEMP;
	public Image value_SkinEMP;
	public AudioClip EMPAudi;
	public GameObject panel_SkinAUV;
	Mana_Skin manaSkin;
	public Text manaSkinDown_Interface;
	public Image value_PlayerHealth;
	public Image value_PlayerMana;
	public Text healthDown_Interface;
	public Text longDistancePlayer;
	public Text bestDistance;
	public Text healthPlayerText;
	public Text manaPlayerText;
	public GameObject textPefect;
	Text pefectScore;
	public GameObject panelPauseGame;
	public GameObject buttonPause;
	public GameObject panel_Pause;
	public GameObject panelGameOver;
	public Text textPefect_GameOver;
	public Text textLongDistance;
	public Text textBest;
	public GameObject newBest;
	public AudioClip audiButton;
	public GoogleMobileAdsDemoScript admob;
	Tutariall_Game tutariall_Game;
	/// <summary>
	/// Set when a skill button is pressed; while true, that skill's bar drains each frame until it
	/// is empty.
	/// </summary>
	bool valueLazeSkin_SetAtive;
	bool valueEMPSkin_SetAtive;
	bool valueKillAllSkin_SetAtive;
	public Text upManaSkin_InterFace;
	/// <summary>
	/// 0 means sound on and 1 means off; PlayerPrefs.GetInt returns 0 for a missing key, so a first
	/// run starts with sound on.
	/// </summary>
	int sound;
	public GameObject Im_Sound_On;
	public GameObject Im_Sound_Off;
	public AudioSource musicBackGrornd;

	// Use this for initialization
	void Start () {
		// All covers start hidden; the laser, EMP and kill-all covers are set again by mana on the
		// first Update.
		panel_SkinShield.SetActive (false);
		panel_SkinLaze.SetActive (false);
		panel_SkinKillAll.SetActive (false);
		panel_SkinEMP.SetActive (false);
		panel_SkinAUV.SetActive (false);
		player = FindObjectOfType<Player> ();
		skillPlayer = FindObjectOfType<SkillPlayer> ();
		manaSkin = this.GetComponent<Mana_Skin> ();
		healthPlayerText.text = player.healthPlayer.ToString ();
		manaPlayerText.text = manaSkin.Mana_Max.ToString ();
		pefectScore = textPefect.GetComponent<Text> ();
		textPefect.SetActive (false);
		tutariall_Game = FindObjectOfType<Tutariall_Game> ();
		bestDistance.text = "Best: " + ((int)player.bestDistance_Player).ToString () + " m";
		sound = PlayerPrefs.GetInt ("IsSound");
		if (sound == 0) {
			Sound_Manager.isPlaySound = true;
			Im_Sound_On.SetActive (true);
			Im_Sound_Off.SetActive (false);
		} else if (sound == 1) {
			Sound_Manager.isPlaySound = false;
			Im_Sound_On.SetActive (false);
			Im_Sound_Off.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Controller_Mana_Skin sets the covers by mana first; the fill-bar routines after it can
		// override the same panels in that frame.
		Controller_Mana_Skin ();
		PlayerInformation_Interface ();
		// The distance text stops changing while the game is stopped, but the health and mana text
		// keep updating.
		if (!player.isStopGame) {
			longDistancePlayer.text = ((int)player.distanceLong_Player).ToString () + " m";
		}
		healthPlayerText.text = player.healthPlayer.ToString () + " H";
		manaPlayerText.text = ((int)manaSkin.current_Mana).ToString () + " E";
		UpManaSkinShield ();
		ControllerManaSkinValue_Laze ();
		ControllerManaSkinValue_EMP ();
		ControllerManaSkinValue_KillAll ();
		PefectInterFace ();
	}


	public void ButtonDown_Skin_Shield() {
		player.useSkin = true;
		tutariall_Game.isTut_Shield_Interface = false;
		skillPlayer.useSkill_Shield = true;
	}

	/// <summary>
	/// This release handler is shared by the skill buttons; useSkin is cleared 0.2 seconds later
	/// rather than at once.
	/// </summary>
	public void ButtonUp_Skin() {
		Invoke ("KeepShoot", 0.2f);
	}

	void KeepShoot() {
		player.useSkin = false;
	}

	public void Button_Skin_Laze() {
		skillPlayer.useSkill_Laze_ControllerUI = true;
		valueLazeSkin_SetAtive = true;
		// This method does not check mana itself; Controller_Mana_Skin covers the button whenever
		// mana is below this cost of 30.
		manaSkin.current_Mana -= 30;
		manaSkinDown_Interface.text = "-30";
		tutariall_Game.isTut_laser_Interface = false;
		if (manaSkinDown_Interface.text != null) {
			// The cost label is cleared half a second later by Stop_ManaSkinDown_Interface.
			Invoke ("Stop_ManaSkinDown_Interface", .5f);
		}
	}

	public void Stop_ManaSkinDown_Interface() {
		manaSkinDown_Interface.text = null;
	}

	public void Button_Skin_KillAll() {
		player.useSkin = true;
		skillPlayer.useSkill_KillAll_ControllerUI = true;
		valueKillAllSkin_SetAtive = true;
		manaSkin.current_Mana -= 50;
		if (Sound_Manager.isPlaySound && !player.isStopGame) {
			AudioSource.PlayClipAtPoint (killAllAudi, Camera.main.transform.position);
		}
		manaSkinDown_Interface.text = "-50";
		tutariall_Game.isTut_KillAll_Interface = false;
		if (manaSkinDown_Interface.text != null) {
			Invoke ("Stop_ManaSkinDown_Interface", .5f);
		}
	}

	public void Button_Skin_EMP() {
		player.useSkin = true;
		skillPlayer.useSkill_EMP_ControllerUI = true;
		valueEMPSkin_SetAtive = true;
		manaSkin.current_Mana -= 20;
		if (Sound_Manager.isPlaySound && !player.isStopGame) {
			AudioSource.PlayClipAtPoint (EMPAudi, Camera.main.transform.position, 3f);
		}
		manaSkinDown_Interface.text = "-20";
		tutariall_Game.isTut_EMP_Interface = false;
		if (manaSkinDown_Interface.text != null) {
			Invoke ("Stop_ManaSkinDown_Interface", .5f);
		}
	}

	public void Button_Skin_UAV() {
		player.useSkin = true;
		// The UAV costs 5000 from both money fields, and this method does not check the balance
		// first.
		player.myMoney -= 5000;
		player.moneyCurrent_Real -= 5000;
		skillPlayer.useSkill_UAV_ControllerUI = true;
	}


	void Controller_Mana_Skin() {
		// A cover shows when mana is below that skill's cost or the skill is still running.
		// Example: 25 mana covers laser (30) and kill-all (50) but leaves EMP (20) open.
		if (manaSkin.current_Mana < 30 || skillPlayer.useSkill_Laze) {
			panel_SkinLaze.SetActive (true);
		} else {
			panel_SkinLaze.SetActive (false);
		}

		if (manaSkin.current_Mana < 20 || skillPlayer.useSkill_EMP) {
			panel_SkinEMP.SetActive (true);
		} else {
			panel_SkinEMP.SetActive (false);
		}

		if (manaSkin.current_Mana < 50 || skillPlayer.useSkill_KillAll) {
			panel_SkinKillAll.SetActive (true);
		} else {
			panel_SkinKillAll.SetActive (false);
		}

		// On death, every cover, including shield and UAV, is shown, overriding the mana checks
		// above.
		if (player.playerDie) {
			panel_SkinShield.SetActive (true);
			panel_SkinLaze.SetActive (true);
			panel_SkinKillAll.SetActive (true);
			panel_SkinEMP.SetActive (true);
			panel_SkinAUV.SetActive (true);
		}
	}

	void PlayerInformation_Interface() {
		// Lerping with factor 4 * deltaTime eases each bar toward its target. At 60 fps, about
		// 6.7% of the remaining gap closes per frame; health 75 targets 0.75.
		value_PlayerHealth.fillAmount = Mathf.Lerp (value_PlayerHealth.fillAmount, (player.healthPlayer / 100f), 4 * Time.deltaTime);
		value_PlayerMana.fillAmount = Mathf.Lerp (value_PlayerMana.fillAmount, (manaSkin.current_Mana / 100), 4 * Time.deltaTime);

	}

	void UpManaSkinShield() {
		if (skillPlayer.skinShieldIsOver) {
			// Refilling 0.01 per frame takes about 100 frames from empty to full, while the
			// overlay image empties in step.
			value_SkillShiled.fillAmount += 0.01f;
			value_Shiled_Im.fillAmount  -= 0.01f;
			if (value_SkillShiled.fillAmount >= 1) {
				value_SkillShiled.fillAmount = 1f;
				value_Shiled_Im.fillAmount = 0;
				panel_SkinShield.SetActive (false); 
				skillPlayer.skinShieldIsOver = false;
			}
		}
	}

	void ControllerManaSkinValue_Laze () {
		if (valueLazeSkin_SetAtive) {
			// Draining 0.04 per frame empties a full bar in 25 frames. The cover then stays until
			// skinLazeIsOver refills the bar to 1.
			value_SkinLaser.fillAmount -= 0.04f;
			if (value_SkinLaser.fillAmount <= 0) {
				value_SkinLaser.fillAmount = 0;
				valueLazeSkin_SetAtive = false;
				panel_SkinLaze.SetActive (true);
		}
	}
		if (skillPlayer.skinLazeIsOver) {
			value_SkinLaser.fillAmount += 0.04f;
			if (value_SkinLaser.fillAmount >= 1) {
				value_SkinLaser.fillAmount = 1;
				skillPlayer.skinLazeIsOver = false;
				panel_SkinLaze.SetActive (false);
			}
		}
	}

	void ControllerManaSkinValue_EMP () {
		if (valueEMPSkin_SetAtive) {
			value_SkinEMP.fillAmount -= 0.04f;
			if (value_SkinEMP.fillAmount <= 0) {
				value_SkinEMP.fillAmount = 0;
				valueEMPSkin_SetAtive = false;
				panel_SkinEMP.SetActive (true);
			}
		}
		if (skillPlayer.skinEMPIsOver) {
			value_SkinEMP.fillAmount += 0.04f;
			if (value_SkinEMP.fillAmount >= 1) {
				value_SkinEMP.fillAmount = 1;
				skillPlayer.skinEMPIsOver = false;
				panel_SkinEMP.SetActive (false);
			}
		}
	}

	void ControllerManaSkinValue_KillAll () {
		if (valueKillAllSkin_SetAtive) {
			// Kill-all moves 0.2 per frame, so it drains or refills in 5 frames.
			value_SkinKillAll.fillAmount -= 0.2f;
			if (value_SkinKillAll.fillAmount <= 0) {
				value_SkinKillAll.fillAmount = 0;
				valueKillAllSkin_SetAtive = false;
				panel_SkinKillAll.SetActive (true);
			}
		}
		if (skillPlayer.skinKillAllIsOver) {
			value_SkinKillAll.fillAmount += 0.2f;
			if (value_SkinKillAll.fillAmount >= 1) {
				value_SkinKillAll.fillAmount = 1;
				skillPlayer.skinKillAllIsOver = false;
				panel_SkinKillAll.SetActive (false);
			}
		}
	}


	void PefectInterFace () {
		if (manaSkin.pefectIsStart) {
			textPefect.SetActive (true);
			pefectScore.text = "COMBO + " + manaSkin.pefectSoccer.ToString ();
			// The mana gain label is shown only while mana is below 100.
			if (manaSkin.current_Mana < 100) {
				upManaSkin_InterFace.text = "+ " + manaSkin.pefectSocerUp_Interface.ToString () + " E";
			}
			// The IsInvoking check keeps a single pending PefectStop, so the combo text hides 0.8
			// seconds after it first appeared, even if pefectIsStart is raised again within that
			// time.
			if (!IsInvoking ("PefectStop")) {
				Invoke ("PefectStop", .8f);
			}
		}
	}

	void PefectStop () {
		manaSkin.pefectIsStart = false;
		upManaSkin_InterFace.text = null;
		textPefect.SetActive (false);
	}

	public void RestartGame() {

		// Time.timeScale and the static Rada.countEnemy are not reset by reloading the scene, so
		// both are set back here; timeScale matters after a pause set it to 0.
		Application.LoadLevel (Application.loadedLevel);
		Rada.countEnemy = 0;
		if (Sound_Manager.isPlaySound) {
			AudioSource.PlayClipAtPoint (audiButton, Camera.main.transform.position);
		}
		Time.timeScale = 1;

	}

	public void PauseGame() {
		player.isStopGame = true;
		panelPauseGame.SetActive (true);
		buttonPause.SetActive (false);
		panel_Pause.SetActive (true);
		// Each pause shows an interstitial. With timeScale at 0, deltaTime-driven updates freeze,
		// and pending Invoke calls such as KeepShoot wait until the game resumes.
		admob.ShowInterstitial ();
		if (Sound_Manager.isPlaySound) {
			AudioSource.PlayClipAtPoint (audiButton, Camera.main.transform.position);
		}
		Time.timeScale = 0;
	}

	public void RemuseGame() {
		player.isStopGame = false;
		panelPauseGame.SetActive (false);
		buttonPause.SetActive (true);
		panel_Pause.SetActive (false);
		if (Sound_Manager.isPlaySound) {
			AudioSource.PlayClipAtPoint (audiButton, Camera.main.transform.position);
		}
		Time.timeScale = 1;
	}

	public void QuitGame() {
		// Quitting only sets static fields on LoadingScreen; no scene is loaded here.
		LoadingScreen.loading = true;
		if (Sound_Manager.isPlaySound) {
			AudioSource.PlayClipAtPoint (audiButton, Camera.main.transform.position);
		}
		LoadingScreen.levelToLoad = "Home";
	}
	public void Achievement_Player () {
		panel_Pause.SetActive (true);
		textLongDistance.text = "Long Away: " + ((int)player.distanceLong_Player).ToString() + " m";
		textBest.text = "Best: " + ((int)player.bestDistance_Player).ToString() + " m";
		textPefect_GameOver.text = "Combo: +" + manaSkin.pefectSoccerMax.ToString ();
		// newBest is only ever shown, never hidden, by this class.
		if (player.isNewBest) {
			newBest.SetActive (true);
		}
	}

	public void ControllerSound () {
		// Switches between 0 and 1 and writes the value to PlayerPrefs, so the next Start restores
		// the same setting.
		if (sound == 1) {
			sound = 0;
			Sound_Manager.isPlaySound = true;
			PlayerPrefs.SetInt ("IsSound", 0);
			Im_Sound_On.SetActive (true);
			Im_Sound_Off.SetActive (false);
		} else if (sound == 0) {
			sound = 1;
			Sound_Manager.isPlaySound = false;
			PlayerPrefs.SetInt ("IsSound", 1);
			Im_Sound_On.SetActive (false);
			Im_Sound_Off.SetActive (true);
		}
	}
}
