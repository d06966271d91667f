/*
 * Shuffles spamTank once each time the static randomSpam flag is raised, which Map_Controller does
 * on each segment placement.
 */
using UnityEngine;

public class SpamController : MonoBehaviour {
	public static bool randomSpam;
	public GameObject[] spamTank;
	// Update is called once per frame
	void Update () {
		if (randomSpam) {
			RandomSpamEnemyTank ();
			randomSpam = false;
		}
	}
	public void RandomSpamEnemyTank(){
		// Makes Length random swaps within the array; an empty array skips the loop.
		for(int i = 0; i < spamTank.Length; i++){
			int _rand = Random.Range (0, spamTank.Length);
			int _randOther = Random.Range (0, spamTank.Length);
			GameObject temp = spamTank [_rand];
			spamTank [_rand] = spamTank [_randOther];
			spamTank [_randOther] = temp;
		}
	}

	public void RandomSpamEnemyBoom(){
	}
}
