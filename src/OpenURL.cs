/*
 * Opens store pages for the configured platform and reports some link clicks to Unity Analytics.
 * whichGamePlatform must be exactly "apple", "google" or "amazon"; any other value makes
 * OpenMoreGames do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class OpenURL : MonoBehaviour {
	public string whichGamePlatform;
	public void OpenWebsite(string url){
			
		Application.OpenURL (url);
	}
	public void OpenMoreGames(){
		if (whichGamePlatform == "apple") {
			Application.OpenURL ("https://store.example/developer/NorthwindStudio?id=APP_STORE_DEVELOPER_ID");
			Sendit ("itunes");
		}
		else if(whichGamePlatform == "google") {
			Application.OpenURL ("https://store.example/developer?id=NorthwindStudio");
			Sendit ("google");
		}
		// The amazon branch is checked separately and sends no analytics event.
		if(whichGamePlatform == "amazon"){
			Application.OpenURL ("https://www.amazon.com/gp/mas/dl/android?p=com.allelix.callbreaktrainer");
		}
	}
	/// <summary>
	/// Sends a "Link Clicked" event whose link field holds the given name.
	/// </summary>
	public void Sendit(string name){
		string eventName = "Link Clicked";

		Dictionary<string,object> analyticsEvent = new Dictionary<string, object> ();

		analyticsEvent.Add ("link", name);

		Analytics.CustomEvent (eventName, analyticsEvent);
	}
}
