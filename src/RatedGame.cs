/*
 * Shows a rate-this-game prompt one in nineteen times it wakes, with a sprite picked for the
 * platform. The prompt removes itself once the rated version equals currentVerison. That rated
 * version is saved in PlayerPrefs under "rated" for apple and google only.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RatedGame : MonoBehaviour {
	public PlayerStats playerStatsScript;
	public OpenURL openURLScript;
	public Sprite[] sprites;
	public float currentVerison;
	public float ratedVerison;
	// Use this for initialization
	void Awake () {
		ratedVerison = PlayerPrefs.GetFloat ("rated", ratedVerison);
		GetCorrectImage ();
		// The roll is 1..19 and only 19 keeps the prompt; the sprite has already been set even
		// when the object is then destroyed.
		int lottery = Random.Range (1, 20);
		if (lottery < 19) {
			Destroy (this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ratedVerison == currentVerison) {
			Destroy (this.gameObject);
		}
	}
	public void RateGame(){
		ratedVerison = currentVerison;

		if (openURLScript.whichGamePlatform == "apple") {
			Application.OpenURL ("https://store.example/reviews?id=APP_STORE_APP_ID");
			PlayerPrefs.SetFloat ("rated", ratedVerison);
		}
		if (openURLScript.whichGamePlatform == "google") {
			Application.OpenURL ("https://store.example/details?id=com.example.lotteryscratchers2");
			PlayerPrefs.SetFloat ("rated", ratedVerison);
		}
		// Amazon saves nothing, but ratedVerison is set in memory, so Update still removes the
		// prompt during this session.
		if (openURLScript.whichGamePlatform == "amazon") {

		}
	}

	public void DontRateGame(){
		

		Destroy (this.gameObject);
		// This reset is not saved, so the prompt can appear again on later launches.
		ratedVerison = 0;
	}
	void GetCorrectImage(){
		if (openURLScript.whichGamePlatform == "apple") {
			gameObject.GetComponent<Image> ().sprite = sprites [0];
		}
		if (openURLScript.whichGamePlatform == "google") {
			gameObject.GetComponent<Image> ().sprite = sprites [1];
		}
		if (openURLScript.whichGamePlatform == "amazon") {
			gameObject.GetComponent<Image> ().sprite = sprites [2];
		}
	}
}
