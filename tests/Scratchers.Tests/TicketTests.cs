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
		Host.Reset ();
		SoundController.instance = null;
		ShowAds.adCount = 0;
	}

	// The example's scene of a $5 ticket after its first frame, drawn from seed; the scratch layer,
	// slow to scale, only when asked for.
	public static TicketScene Ticket (string kind, int seed, Action<ScratcherInformation> inspector = null, bool scratchLayer = false)
	{
		UnityEngine.Random.InitState (seed);
		TicketScene scene = new TicketScene (5, kind);
		inspector?.Invoke (scene.scratcherInformation);
		if (!scratchLayer) {
			UnityEngine.Object.Destroy (scene.ticketBase.gameObject);
		}
		Host.Frame ();
		return scene;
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
}
