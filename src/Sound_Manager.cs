/*
 * Keeps one instance in the static instance field, destroying later duplicates, and holds the
 * static isPlaySound flag that UI_Home toggles.
 */
using UnityEngine;

public class Sound_Manager : MonoBehaviour {
	public static bool isPlaySound;

	public static Sound_Manager instance = null;
	// Use this for initialization
	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this)
			Destroy (gameObject);

	}

	public void PlaySingle(AudioSource efxSound,float pitch,float volume){
		efxSound.volume = volume;
		efxSound.Play ();
		efxSound.pitch = pitch;
	}
}
