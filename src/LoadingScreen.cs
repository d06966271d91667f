/*
 * Shows a loading screen once another script sets the static loading flag and levelToLoad, as
 * UI_Home.PlayGame does; Update starts the coroutine once and clears the flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LoadingScreen : MonoBehaviour {
	public GameObject backGround;
	public GameObject progressBar;
	Image image_progressBar;
	public Text numberLoad_text;

	public static string levelToLoad = null;
	public static bool loading;
	int progressLoad;
	float load_percent;

	// Use this for initialization
	void Start () {
		backGround.SetActive (false);
		image_progressBar = progressBar.GetComponent<Image> ();
		image_progressBar.fillAmount = 0f;
	}

	// Update is called once per frame
	void Update () {
		if (loading) {
			StartCoroutine (DisplayLoadingScreen (levelToLoad));
			loading = false;
		}	
	}

	IEnumerator DisplayLoadingScreen(string level){
		backGround.SetActive (true);
		AsyncOperation async = Application.LoadLevelAsync (level);
		while (!async.isDone) {
			// Progress shows as a whole percent and as the bar's fill, e.g. 0.456 gives "45 %" and
			// a fill of 0.456.
			progressLoad = (int)(async.progress * 100f);
			numberLoad_text.text = progressLoad.ToString() + " %";
			load_percent = async.progress;
			image_progressBar.fillAmount = load_percent;
			yield return null;
		}
	}
}
