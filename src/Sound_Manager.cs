/*
 * Keeps one instance in intance, destroying later duplicates, and holds the static isPlaySound
 * flag that UI_Home toggles.
 */
using UnityEngine;

public class Sound_Manager : MonoBehaviour {
	public static bool isPlaySound;

	public static Sound_Manager intance = null;
	// Use this for initialization
	void Awake () {
		if (intance == null) {
			intance = this;
		} else if (intance != this)
			Destroy (gameObject);

	}

	public void PlaySingle(AudioSource efxSound,float pitch,float volume){
		efxSound.volume = volume;
		efxSound.Play ();
		efxSound.pitch = pitch;
	}
}
