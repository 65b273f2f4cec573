/*
 * Exercises the game's scripts on the stub host. Each test builds its components by hand, runs
 * them with Host.Frame, and then reads the host's records: PlayerPrefs, loadedScenes, adsShown,
 * analyticsEvents and openedURLs. Ticket scenes come from TicketTests.Ticket and TicketScene. A
 * popup or prompt that is not shown is expected to destroy itself in its first frame, so the tests
 * detect it with GetComponent returning null. The random behaviours are counted over hundreds of
 * launches and checked only against wide ranges.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AppTests 
{
	/// <summary>
	/// xUnit builds a new instance for every test, so TicketTests.Reset runs before each one.
	/// </summary>
	public AppTests ()
	{
		TicketTests.Reset ();
	}

	/// <summary>
	/// Only wires the reward popup to the scene's stats and match scripts. Its Start does not run
	/// until the caller's next frame.
	/// </summary>
	static PlayRewardAd RewardAd (TicketScene scene)
	{
		GameObject popup = new GameObject ("Reward ad");
		PlayRewardAd ad = popup.AddComponent<PlayRewardAd> ();
		ad.rewardCreditText = popup.AddComponent<Text> ();
		ad.playerStatsScript = scene.playerStats;
		ad.numberMatchScript = scene.numberMatch;
		return ad;
	}

	static PlayMainMenuRewardAd MenuRewardAd (PlayerStats playerStats)
	{
		GameObject popup = new GameObject ("Menu reward ad");
		PlayMainMenuRewardAd ad = popup.AddComponent<PlayMainMenuRewardAd> ();
		ad.rewardCreditText = popup.AddComponent<Text> ();
		ad.playerStatsScript = playerStats;
		return ad;
	}

	// A launch of the rating prompt: whether it is still asked after its first frame.
	static RatedGame LaunchRating (string platform)
	{
		GameObject prompt = new GameObject ("Rate");
		prompt.AddComponent<Image> ();
		RatedGame rating = prompt.AddComponent<RatedGame> ();
		rating.openURLScript = prompt.AddComponent<OpenURL> ();
		rating.openURLScript.whichGamePlatform = platform;
		rating.sprites = new[] { new Sprite { name = "apple" }, new Sprite { name = "google" }, new Sprite { name = "amazon" } };
		rating.currentVerison = 1.2f;
		Host.Frame ();
		return rating.GetComponent<RatedGame> ();
	}

	static RatedGame AskedRating (string platform)
	{
		RatedGame rating;
		// Keeps launching until one launch keeps its prompt, which may take many tries because the
		// choice is random.
		while ((rating = LaunchRating (platform)) == null) {
		}
		return rating;
	}

	[Fact]
	public void PlayChargesOnceOrSendsToThePurchaseScene ()
	{
		PlayerStats playerStats = new GameObject ("PlayerStats").AddComponent<PlayerStats> ();
		Host.Frame ();
		// A new player holds 100 credits, as the 103 in the menu test shows. Only the first charge
		// is taken, so 70 is left, not 40.
		playerStats.ChargeCredits (30);
		playerStats.ChargeCredits (30);
		Assert.True (playerStats.startGame);
		Assert.Equal (70, PlayerPrefs.GetInt ("Credits", 0));

		PlayerStats poorPlayer = new GameObject ("PlayerStats").AddComponent<PlayerStats> ();
		Host.Frame ();
		// 80 is more than the 70 held, so play does not start, no credits go, and the purchase
		// scene is loaded.
		poorPlayer.ChargeCredits (80);
		Assert.False (poorPlayer.startGame);
		Assert.Equal (70, PlayerPrefs.GetInt ("Credits", 0));
		Assert.Equal (new[] { "Inapp Purchase" }, Host.loadedScenes);
	}

	[Fact]
	public void OneSoundControllerIsKeptAndPlaysOnlyWhileOn ()
	{
		SoundController sound = TicketTests.Ticket ("numbers").soundController;
		// Loading a scene destroys every component whose object is not kept. The first controller
		// must still be the instance, and the new scene's controller must be gone after one frame.
		SceneManager.LoadScene ("Scratcher");
		SoundController nextSound = new TicketScene (5, "numbers").soundController;
		Host.Frame ();
		Assert.Same (sound, SoundController.instance);
		Assert.Null (nextSound.GetComponent<SoundController> ());

		// While the sound is off, neither source plays, the button shows the off sprite and Sound
		// is stored as 0. The default of 1 proves the value was written.
		sound.SoundOnandOff ();
		sound.PlaySingle (1);
		sound.PlaySingle2 (3);
		Host.Frame ();
		Assert.False (sound.audio.isPlaying || sound.audio2.isPlaying);
		Assert.Equal ("sound off", sound.GetComponent<Image> ().sprite.name);
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound", 1));

		sound.SoundOnandOff ();
		Host.Frame ();
		Assert.True (sound.audio.isPlaying);
		Assert.Equal ("sound on", sound.GetComponent<Image> ().sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound", 0));
	}

	[Fact]
	public void RewardAdFollowsTwoInNineLossesAndPaysOnlyAFinishedVideo ()
	{
		TicketScene losingTicket = TicketTests.Ticket ("numbers", 6);
		int shown = 0;
		// Two in nine of 900 losses is 200 shown popups. The range of 150 to 250 allows for
		// chance.
		for (int i = 0; i < 900; i++) {
			PlayRewardAd launched = RewardAd (losingTicket);
			Host.Frame ();
			shown += launched.GetComponent<PlayRewardAd> () != null ? 1 : 0;
			Object.Destroy (launched.gameObject);
		}
		Assert.InRange (shown, 150, 250);

		PlayRewardAd ad;
		do {
			ad = RewardAd (losingTicket);
			Host.Frame ();
		} while (!ad.InGamePopup);
		// At 100 credits the tier gives 10, matching the second row of the table below.
		Assert.Equal ("+ 10 CREDITS", ad.rewardCreditText.text);
		Assert.Equal ("PopUp Ad", Host.analyticsEvents.Last ().Key);
		// Skipped and failed videos neither pay nor load a scene.
		Host.adResult = ShowResult.Skipped;
		ad.ShowRewardAd ();
		Host.adResult = ShowResult.Failed;
		ad.ShowRewardAd ();
		Assert.Equal (100, PlayerPrefs.GetInt ("Credits", 0));
		Assert.Empty (Host.loadedScenes);
		Host.adResult = ShowResult.Finished;
		ad.ShowRewardAd ();
		Assert.Equal (110, PlayerPrefs.GetInt ("Credits", 0));
		// The finished video loaded build index 0 once, and declining loads it again, so the list
		// holds two entries of "0".
		ad.DontWantToWatchVideo ();
		Assert.Equal (new[] { "0", "0" }, Host.loadedScenes);
	}

	[Fact]
	public void RewardCreditsChangeAtTheirTierBoundaries ()
	{
		TicketScene losingTicket = TicketTests.Ticket ("numbers", 6);
		PlayMainMenuRewardAd menuAd = MenuRewardAd (losingTicket.playerStats);
		PlayRewardAd ad;
		do {
			ad = RewardAd (losingTicket);
			Host.Frame ();
		} while (!ad.InGamePopup);
		// Each pair sits on either side of a tier boundary: 99 and 100, 599 and 600, 1999 and
		// 2000. One frame after each write lets both popups refresh their texts.
		foreach ((int credits, int reward, int menuReward) in new[] { (99, 5, 2), (100, 10, 3), (599, 30, 7), (600, 35, 8), (1999, 45, 15), (2000, 50, 20) }) {
			PlayerPrefs.SetInt ("Credits", credits);
			Host.Frame ();
			Assert.Equal ("+ " + reward + " CREDITS", ad.rewardCreditText.text);
			Assert.Equal ("+ " + menuReward + " CREDITS", menuAd.rewardCreditText.text);
		}
	}

	[Fact]
	public void MenuRewardAdPaysAFinishedVideoAndGoesOncePlayStarts ()
	{
		PlayMainMenuRewardAd ad = MenuRewardAd (new GameObject ("PlayerStats").AddComponent<PlayerStats> ());
		Host.Frame ();
		// At 100 credits the menu tier gives 3. A finished video makes that 103 and returns to
		// scene 0.
		Assert.Equal ("+ 3 CREDITS", ad.rewardCreditText.text);
		ad.ShowRewardAd ();
		Assert.Equal (103, PlayerPrefs.GetInt ("Credits", 0));
		Assert.Equal (new[] { "0" }, Host.loadedScenes);

		PlayerStats playerStats = new GameObject ("PlayerStats").AddComponent<PlayerStats> ();
		ad = MenuRewardAd (playerStats);
		Host.Frame ();
		playerStats.ChargeCredits (5);
		Host.Frame ();
		// Once play has started, the menu popup removes itself by the next frame.
		Assert.Null (ad.GetComponent<PlayMainMenuRewardAd> ());
	}

	[Fact]
	public void EveryFifthInterstitialShowsAnAd ()
	{
		ShowAds ads = new GameObject ("Ads").AddComponent<ShowAds> ();
		for (int i = 0; i < 9; i++) {
			// Only the fifth of nine calls shows an ad, and the tenth shows the second one.
			ads.ShowAd ();
		}
		Assert.Single (Host.adsShown);
		ads.ShowAd ();
		Assert.Equal (2, Host.adsShown.Count);
	}

	[Fact]
	public void RatingIsAskedOneLaunchInNineteenUntilThisVersionIsRated ()
	{
		int asked = 0;
		// One in nineteen of 1900 launches is 100 prompts. Destroy on a null launch does nothing.
		for (int i = 0; i < 1900; i++) {
			RatedGame launched = LaunchRating ("apple");
			asked += launched != null ? 1 : 0;
			Object.Destroy (launched);
		}
		Assert.InRange (asked, 60, 140);

		RatedGame google = AskedRating ("google");
		Assert.Equal ("google", google.GetComponent<Image> ().sprite.name);
		google.RateGame ();
		Assert.Equal ("https://store.example/details?id=com.example.lotteryscratchers2", Host.openedURLs.Single ());
		// Rating stores the current version, 1.2, under "rated". Setting it back to 0 makes the
		// prompt ask again.
		Assert.Equal (1.2f, PlayerPrefs.GetFloat ("rated", 0));
		PlayerPrefs.SetFloat ("rated", 0);
		RatedGame dismissed = AskedRating ("google");
		dismissed.DontRateGame ();
		Host.Frame ();
		Assert.Null (dismissed.GetComponent<RatedGame> ());

		AskedRating ("apple").RateGame ();
		Assert.Equal ("https://store.example/reviews?id=APP_STORE_APP_ID", Host.openedURLs.Last ());
		Assert.Equal (1.2f, PlayerPrefs.GetFloat ("rated", 0));
		// Once this version is rated, none of 200 launches asks.
		Assert.All (Enumerable.Range (0, 200), launch => Assert.Null (LaunchRating ("apple")));
	}

	[Fact]
	public void LinksOpenTheirPagesAndReportMoreGamesClicks ()
	{
		OpenURL links = new GameObject ("Links").AddComponent<OpenURL> ();
		links.OpenWebsite ("https://example.com/");
		foreach (string platform in new[] { "apple", "google", "amazon" }) {
			links.whichGamePlatform = platform;
			links.OpenMoreGames ();
		}
		Assert.Equal ("https://example.com/", Host.openedURLs [0]);
		// Four distinct links means the website plus one per platform. Only the apple and google
		// clicks record an event; amazon records none.
		Assert.Equal (4, Host.openedURLs.Distinct ().Count ());
		Assert.Equal (new[] { "itunes", "google" }, Host.analyticsEvents.Select (clicked => clicked.Value ["link"]));
		Assert.All (Host.analyticsEvents, clicked => Assert.Equal ("Link Clicked", clicked.Key));
	}

	[Fact]
	public void ResetLoadsTheNamedScene ()
	{
		new GameObject ("Reset").AddComponent<ResetScene> ().ResetTheScene ("Main Menu");
		Assert.Equal (new[] { "Main Menu" }, Host.loadedScenes);
	}

	[Fact]
	public void CameraGetsTheOrthographicProjection ()
	{
		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<ResizeCamera> ();
		Host.Frame ();
		Matrix4x4 projection = Camera.main.projectionMatrix;
		// Ortho's m11 is 2 over the height, so 1/7.68 means the view spans 7.68 each side of
		// centre, and its width is 1.33333 times that. m22 comes from the camera's default clip
		// planes of 0.3 and 1000.
		Assert.Equal (1 / (7.68 * 1.33333), projection.m00, 4);
		Assert.Equal (1 / 7.68, projection.m11, 4);
		Assert.Equal (-2 / (1000 - 0.3), projection.m22, 4);
	}

	[Fact]
	public void SplashLoadsSceneOneOnceAfterOneAndAHalfSeconds ()
	{
		new GameObject ("Splash").AddComponent<SplashScreen> ();
		// At 0.02 s a frame, 70 frames are 1.4 s with no load yet. By 80 frames (1.6 s) exactly
		// one load has happened, of build index 1, recorded as "1".
		Host.Frames (70);
		Assert.Empty (Host.loadedScenes);
		Host.Frames (10);
		Assert.Equal (new[] { "1" }, Host.loadedScenes);
	}
}
