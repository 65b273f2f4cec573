/*
 * Holds the credit balance, mirrored in PlayerPrefs under "Credits" with a starting value of 100,
 * and charges or pays out credits. Update reloads the stored value every frame, so any change to
 * credits must also be written to PlayerPrefs, or the next frame undoes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour {
	public int credits;
	public bool startGame;
	// Use this for initialization
	void Awake () {
		credits = PlayerPrefs.GetInt ("Credits", 100);
	}
	
	// Update is called once per frame
	void Update () {
		
		credits = PlayerPrefs.GetInt ("Credits", credits);
		PlayerPrefs.SetInt ("Credits", credits);
	}
	/// <summary>
	/// Only the first successful charge counts, because it sets startGame and later calls deduct
	/// nothing. Too few credits before starting opens the "Inapp Purchase" scene.
	/// </summary>
	public void ChargeCredits(int charge){
		if (startGame == false && charge > credits) {
			SceneManager.LoadScene ("Inapp Purchase");
		}
		if (startGame == false && charge <= credits) {
			startGame = true;
			Debug.Log ("charged credits");
			credits -= charge;
			PlayerPrefs.SetInt ("Credits", credits);
		}
		else if(charge > credits){
			Debug.Log ("Not enough credits to play");
		}
	}
	/// <summary>
	/// Rereads the stored balance first, so the payout is added to the saved value.
	/// </summary>
	public void WinPayoutCredits(int payout){
		credits = PlayerPrefs.GetInt ("Credits", credits);

		Debug.Log ("won " + payout + " credits");
		credits += payout;
		PlayerPrefs.SetInt ("Credits", credits);

	}
}
