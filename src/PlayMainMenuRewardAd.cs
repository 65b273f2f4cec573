/*
 * Drives a main-menu offer to watch a rewarded video for credits. The offer removes itself at
 * Start when no ad is ready, and again once the player starts a game. While it lives, each frame
 * recomputes the reward from the current credit balance and shows it. A finished video pays the
 * reward through PlayerStats and reloads the scene, while skipped or failed videos only log.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PlayMainMenuRewardAd : MonoBehaviour {
	public PlayerStats playerStatsScript;
	public Text rewardCreditText;
	int howManyRewardCredits;
	public bool InGamePopup;
	// Use this for initialization
	void Start () {
		// Destroy takes effect at the end of the frame, so the line after it still runs.
		if (!Advertisement.IsReady ()) {
			Destroy (this.gameObject);
		}
		
		InGamePopup = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(InGamePopup == true){
			HowmanyCreditsIsReward ();
		}
		if (playerStatsScript.startGame) {
			Destroy (this.gameObject);
		}
	}

	public void ShowRewardAd ()
	{
		if (Advertisement.IsReady ()) {
			var options = new ShowOptions { resultCallback = HandleAdResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	void HandleAdResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			// Pays the amount last computed by HowmanyCreditsIsReward, then reloads the active
			// scene.
			playerStatsScript.WinPayoutCredits (howManyRewardCredits);
			Debug.Log ("Video Watched");
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad was skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed try later");
			break;
		}
	}

	/// <summary>
	/// Maps the balance to a reward through half-open bands: 250 credits falls in 200..299 and
	/// gives 4, and any balance below 100, including a negative one, gives 2.
	/// </summary>
	void HowmanyCreditsIsReward(){
		int tempval = playerStatsScript.credits;

		if (tempval < 100) {
			howManyRewardCredits = 2;
		}
		if (tempval >= 100 && tempval< 200) {
			howManyRewardCredits = 3;
		}
		if (tempval >= 200 && tempval < 300) {
			howManyRewardCredits = 4;
		}
		if (tempval >= 300 && tempval < 400) {
			howManyRewardCredits = 5;
		}
		if (tempval >= 400 && tempval < 500) {
			howManyRewardCredits = 6;
		}
		if (tempval >= 500 && tempval < 600) {
			howManyRewardCredits = 7;
		}
		if (tempval >= 600 && tempval < 800) {
			howManyRewardCredits = 8;
		}
		if (tempval >= 800 && tempval < 1000) {
			howManyRewardCredits = 10;
		}
		if (tempval >= 1000 && tempval < 2000) {
			howManyRewardCredits = 15;
		}
		if (tempval >= 2000) {
			howManyRewardCredits = 20;
		}

		rewardCreditText.text = "+ " + howManyRewardCredits + " CREDITS";
	}
	public void DontWantToWatchVideo(){
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		Debug.Log ("Don't want to watch video");
	}
}
