/*
 * Main menu: Escape opens the exit panel, which ExitNo hides and ExitYes quits, and PlayGame hands
 * the GamePlay scene to LoadingScreen.
 */
using UnityEngine;

public class UI_Home : MonoBehaviour {

	public GameObject Exit;

	int sound;
	public GameObject Im_Sound_On;
	public GameObject Im_Sound_Off;
	public AudioSource musicBackGrornd;

	void Start(){
		sound = PlayerPrefs.GetInt ("IsSound");
		Sound_Manager.isPlaySound = sound == 0;
		Im_Sound_On.SetActive (sound == 0);
		Im_Sound_Off.SetActive (sound == 1);
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Exit.SetActive (true);

		}
	}

	public void ExitNo(){
		Exit.SetActive (false);
	}

	public void ExitYes(){
		Application.Quit ();
	}

	public void PlayGame(){
		LoadingScreen.loading = true;
		LoadingScreen.levelToLoad = "GamePlay";
		// Sets normal game speed; Mana_Skin, for one, stops regenerating while timeScale is 0.
		Time.timeScale = 1;
	}

	public void ControllerSound(){
		// sound holds the saved IsSound, read in Start; each press flips it.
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
