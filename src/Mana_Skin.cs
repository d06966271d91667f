/*
 * Refills mana each frame while the game is unpaused, and turns isPefect, set by other code, into
 * a growing mana bonus for a streak of perfects.
 */
using UnityEngine;

public class Mana_Skin : MonoBehaviour {
	public float current_Mana;
	public float Mana_Max = 100f;
	public float delta_Mana = 0.002f;
	[HideInInspector]
	public float pefectSoccer;
	[HideInInspector]
	public bool isPefect;
	[HideInInspector]
	public bool pefectIsStart;
	[HideInInspector]
	public int pefectSoccerMax;
	[HideInInspector]
	public int pefectSocerUp_Interface;

	private float delta_PefectSoccer;
	private float timeSpacePefect;

	void Start () {
		current_Mana = Mana_Max;
		isPefect = false;
		delta_PefectSoccer = 1f;
		delta_Mana = 0.002f;
	}

	void Update () {
		// Start overwrites any inspector delta_Mana with 0.002, and it is added per frame rather
		// than per second.
		if (current_Mana < Mana_Max && Time.timeScale != 0) {
			current_Mana += delta_Mana;
		}
		if (current_Mana <= 0)
			current_Mana = 0;
		Pefect_Controller ();
	}

	void Pefect_Controller(){
		if (isPefect) {
			pefectSoccer++;
			if ((int)pefectSoccer > pefectSoccerMax) {
				pefectSoccerMax = (int)pefectSoccer;
			}
			current_Mana += delta_PefectSoccer;
			pefectSocerUp_Interface = (int)delta_PefectSoccer;
			pefectIsStart = true;
			// The bonus grows by 2 per perfect in a streak, so three quick perfects add 1 + 3 + 5
			// = 9 mana, capped at 100.
			delta_PefectSoccer += 2f;
			if (current_Mana >= 100)
				current_Mana = 100f;
			timeSpacePefect = 5f;
			isPefect = false;
		}
		if (timeSpacePefect > 0)
			timeSpacePefect -= Time.deltaTime;
		if (timeSpacePefect <= 0) {
			pefectSoccer = 0;
			delta_PefectSoccer = 1f;
		}
	}
}
