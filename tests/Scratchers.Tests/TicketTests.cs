using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class TicketTests 
{
	public TicketTests ()
	{
		Reset ();
	}

	public static void Reset ()
	{
		Host.Reset ();
		SoundController.instance = null;
		ShowAds.adCount = 0;
	}

	// The example's scene of a $5 ticket after its first frame, drawn from seed if one is given; the
	// scratch layer, slow to scale, only when asked for.
	public static TicketScene Ticket (string kind, int? seed = null, Action<ScratcherInformation> inspector = null, bool scratchLayer = false)
	{
		Reset ();
		if (seed != null) {
			UnityEngine.Random.InitState (seed.Value);
		}
		TicketScene scene = new TicketScene (5, kind);
		inspector?.Invoke (scene.scratcherInformation);
		if (!scratchLayer) {
			UnityEngine.Object.Destroy (scene.ticketBase.gameObject);
		}
		Host.Frame ();
		return scene;
	}

	// 300 tickets drawn one after another.
	static IEnumerable<TicketScene> Tickets (string kind, Action<ScratcherInformation> inspector = null)
	{
		UnityEngine.Random.InitState (1);
		for (int i = 0; i < 300; i++) {
			yield return Ticket (kind, null, inspector);
		}
	}

	[Fact]
	public void PlayedTicketIsDoneOnceAndPaysTheWinAfterTheCost ()
	{
		TicketScene scene = Ticket ("numbers", 35, scratchLayer: true);
		int creditsBefore = scene.playerStats.credits;
		scene.playerStats.ChargeCredits (5);
		scene.ScratchUntilDone ();

		Assert.True (scene.numberMatch.isWinner);
		Assert.True (scene.checkIfScratcherDone.startBanner && scene.checkIfScratcherDone.fadeInScratcher);
		Assert.Equal (creditsBefore - 5 + scene.numberMatch.winAmount, PlayerPrefs.GetInt ("Credits", 0));
		Host.guiDraws.Clear ();
		scene.ScratchPrize (0);
		Assert.Empty (Host.guiDraws);
		Assert.Equal (creditsBefore - 5 + scene.numberMatch.winAmount, PlayerPrefs.GetInt ("Credits", 0));
	}

	[Fact]
	public void MultiplierAtZeroPercentNeverShows ()
	{
		foreach (TicketScene scene in Tickets ("numbers", info => { info.multiplerPercentage = 0; info.multipleWinPercentage = 100; })) {
			Assert.DoesNotContain (scene.rowCells, cell => TicketScene.Shows (cell).EndsWith ("X"));
		}
	}
}
