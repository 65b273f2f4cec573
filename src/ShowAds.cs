/*
 * Shows a default ad once five or more calls have built up and an ad is ready; the static count is
 * shared by all instances.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAds : MonoBehaviour {
	public static int adCount = 0;

	public void ShowAd () {
		adCount++;
		if (Advertisement.IsReady () && adCount >= 5) {
			adCount = 0;	
			Advertisement.Show ();
		}
	}
}
