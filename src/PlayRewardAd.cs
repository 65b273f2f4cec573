/*
 * Offers credits for watching a rewarded video after a ticket that is not a winner. At Start the
 * offer destroys itself on a winning ticket, on most random rolls, or when no ad is ready. If it
 * survives, each frame recomputes the reward from the credit balance, updates the label and sends
 * a "PopUp Ad" analytics event. A finished video pays through PlayerStats and reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class PlayRewardAd : MonoBehaviour {
	public PlayerStats playerStatsScript;
	public NumberMatch numberMatchScript;
	public Text rewardCreditText;
	int howManyRewardCredits;
	public bool InGamePopup;
	// Use this for initialization
	void Start () {
		// The roll is 1..9, and the offer survives only on 8 or 9, two chances in nine. Destroy is
		// deferred, so lottery is reset to 0 on the destroy paths to keep the last check from
		// setting InGamePopup.
		int lottery = Random.Range (1, 10);
		if (numberMatchScript.isWinner) {
			lottery = 0;
			Destroy (this.gameObject);
			Debug.Log ("Destroyed reward system");
		}
		if (lottery < 8 || !Advertisement.IsReady()) {
			lottery = 0;
			Destroy (this.gameObject);
		}
		if (lottery >= 8) {
			InGamePopup = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The analytics event is sent on every frame the popup is active.
		if(InGamePopup == true){
			HowmanyCreditsIsReward ();
			string eventName = "PopUp Ad";

			Dictionary<string,object> analyticsEvent = new Dictionary<string, object> ();

			analyticsEvent.Add ("ADS", 1);

			Analytics.CustomEvent (eventName, analyticsEvent);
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
	/// Uses the same half-open bands as the menu offer but larger rewards: 350 credits gives 20,
	/// and 2000 or more gives 50.
	/// </summary>
	void HowmanyCreditsIsReward(){
		int tempval = playerStatsScript.credits;

		if (tempval < 100) {
			howManyRewardCredits = 5;
		}
		if (tempval >= 100 && tempval< 200) {
			howManyRewardCredits = 10;
		}
		if (tempval >= 200 && tempval < 300) {
			howManyRewardCredits = 15;
		}
		if (tempval >= 300 && tempval < 400) {
			howManyRewardCredits = 20;
		}
		if (tempval >= 400 && tempval < 500) {
			howManyRewardCredits = 25;
		}
		if (tempval >= 500 && tempval < 600) {
			howManyRewardCredits = 30;
		}
		if (tempval >= 600 && tempval < 800) {
			howManyRewardCredits = 35;
		}
		if (tempval >= 800 && tempval < 1000) {
			howManyRewardCredits = 40;
		}
		if (tempval >= 1000 && tempval < 2000) {
			howManyRewardCredits = 45;
		}
		if (tempval >= 2000) {
			howManyRewardCredits = 50;
		}

		rewardCreditText.text = "+ " + howManyRewardCredits + " CREDITS";
	}
	public void DontWantToWatchVideo(){
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		Debug.Log ("Don't want to watch video");
	}
}
