/*
 * Stands in for the Unity engine: UI, scene management, the ad service and analytics. Scene loads,
 * ads shown and analytics events are recorded on the Host; the ad service is always ready and
 * reports the result the host sets.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene () => new Scene { buildIndex = Host.activeSceneIndex };

		public static void LoadScene (string sceneName) => Host.LoadScene (sceneName);

		public static void LoadScene (int sceneBuildIndex)
		{
			Host.LoadScene (sceneBuildIndex.ToString ());
			Host.activeSceneIndex = sceneBuildIndex;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady () => true;

		public static void Show () => Host.adsShown.Add ("");

		public static void Show (string placementId, ShowOptions showOptions)
		{
			Host.adsShown.Add (placementId);
			showOptions.resultCallback (Host.adResult);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Host.analyticsEvents.Add (new KeyValuePair<string, IDictionary<string, object>> (customEventName, eventData));
		}
	}
}
