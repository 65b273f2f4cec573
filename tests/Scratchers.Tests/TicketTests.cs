/*
 * Tests a scratch-ticket scene run by a test host. Each test builds a TicketScene, may seed
 * Unity's random generator and adjust its ScratcherInformation before the first frame, then checks
 * the NumberMatch draw against the cells, prize texts, readouts, scratch layer and credits. Wins,
 * Bonus and Prize read a row's rank from winnerSort. Host, SoundController.instance and
 * ShowAds.adCount are static, so they are reset before each test and each ticket, and the assembly
 * runs its tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class TicketTests 
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test starts from reset static state.
	/// </summary>
	public TicketTests ()
	{
		Reset ();
	}

	/// <summary>
	/// Ticket calls this as well, so none of this state carries over between the tickets that one
	/// test builds.
	/// </summary>
	internal static void Reset ()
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
		// Without a seed, the draw continues the current random sequence, which Tickets relies on.
		if (seed != null) {
			UnityEngine.Random.InitState (seed.Value);
		}
		TicketScene scene = new TicketScene (5, kind);
		// The inspector runs before the first frame, so the percentages it changes are already set
		// when that frame makes the draw.
		inspector?.Invoke (scene.scratcherInformation);
		if (!scratchLayer) {
			// Destroying the base object leaves the scene without its scratch layer.
			UnityEngine.Object.Destroy (scene.ticketBase.gameObject);
		}
		Host.Frame ();
		return scene;
	}

	// 300 tickets drawn one after another.
	static IEnumerable<TicketScene> Tickets (string kind, Action<ScratcherInformation> inspector = null)
	{
		// Seeding once here makes all 300 tickets a fixed sequence, because Ticket does not reseed
		// when no seed is given.
		UnityEngine.Random.InitState (1);
		for (int i = 0; i < 300; i++) {
			yield return Ticket (kind, null, inspector);
		}
	}

	/// <summary>
	/// winnerSort holds each row's rank, from 1 to 5. A row wins when its rank is within
	/// amountOfWinners. For example, with winnerSort [3,1,...] and 2 winners, row 0 (rank 3) loses
	/// and row 1 (rank 1) wins.
	/// </summary>
	static bool Wins (TicketScene scene, int row)
	{
		NumberMatch draw = scene.numberMatch;
		return draw.isWinner && draw.amountOfWinners >= draw.winnerSort [row];
	}

	/// <summary>
	/// The bonus flags belong to ranks 1 and 2, so a row is a bonus row when its rank matches a set
	/// flag.
	/// </summary>
	static bool Bonus (TicketScene scene, int row)
	{
		NumberMatch draw = scene.numberMatch;
		return draw.bonusWinner1 && draw.winnerSort [row] == 1 || draw.bonusWinner2 && draw.winnerSort [row] == 2;
	}

	/// <summary>
	/// The rank picks the prize, so rank 1 gets prizesWonList[0].
	/// </summary>
	static int Prize (TicketScene scene, int row)
	{
		return scene.numberMatch.prizesWonList [scene.numberMatch.winnerSort [row] - 1];
	}

	[Fact]
	public void DrawTakesTheCostsOddsAndTableAndShufflesTheTicket ()
	{
		// Seed 6 gives a losing ticket. The NotEqual checks confirm that, for this seed, both the
		// 30 numbers and the ranks were shuffled and not left in order.
		NumberMatch draw = Ticket ("numbers", 6).numberMatch;
		Assert.Equal (25, draw.scratcherInformationScript.winPercentage);
		Assert.Equal (new[] { 5, 10, 20, 25, 50, 100, 200, 1000, 5000 }, draw.winValues);
		Assert.Equal (Enumerable.Range (1, 30), draw.numbers.Order ());
		Assert.NotEqual (Enumerable.Range (1, 30), draw.numbers);
		Assert.Equal (Enumerable.Range (1, 5), draw.winnerSort.Order ());
		Assert.NotEqual (Enumerable.Range (1, 5), draw.winnerSort);
		Assert.False (draw.isWinner);
	}

	[Fact]
	public void WinTierFollowsTheRollAndSeveralWinnersAddUpToTheWin ()
	{
		// These are the upper bounds of the roll for each tier, in order. A roll of 12000 first
		// fits under 12750, at index 2, so the win is winValues[2], $20.
		int[] tierTops = { 6000, 11250, 12750, 13950, 14550, 14850, 14996, 14999, 15000 };
		int winners = 0, multipleWinners = 0, bonusWinners = 0;
		foreach (TicketScene scene in Tickets ("numbers")) {
			NumberMatch draw = scene.numberMatch;
			bonusWinners += draw.bonusWinner1 ? 1 : 0;
			Assert.False (draw.bonusWinner2);
			if (!draw.isWinner) {
				Assert.Equal (0, draw.amountOfWinners + draw.winAmount);
				continue;
			}
			winners++;
			multipleWinners += draw.multipleWinners ? 1 : 0;
			Assert.Equal (Array.FindIndex (tierTops, top => draw.winAmountPercent <= top), draw.winArrayValue);
			Assert.Equal (draw.winValues [draw.winArrayValue], draw.winAmount);
			Assert.Equal (draw.winAmount, draw.prizesWonList.Take (draw.amountOfWinners).Sum ());
			// For example, a $20 win allows 1 to 4 winners, or 2 to 4 when multipleWinners is set.
			Assert.InRange (draw.amountOfWinners, draw.multipleWinners ? 2 : 1, draw.winAmount / 5);
		}
		// 25 in 99 tickets win and 10 in 99 have a bonus.
		Assert.InRange (winners, 55, 95);
		// These counts come to about 76 and 30 tickets out of 300, and the ranges leave room on
		// either side.
		Assert.InRange (bonusWinners, 15, 45);
		Assert.NotEqual (0, multipleWinners);
	}

	[Fact]
	public void NumberTicketShowsItsNumbersAndOnlyWinningRowsMatch ()
	{
		// With the multiplier turned off, every row cell shows a plain number.
		foreach (TicketScene scene in Tickets ("numbers", info => info.multiplerPercentage = 0)) {
			// The first five drawn numbers are the winning numbers, and rows 0 to 4 show numbers 5
			// to 9.
			string[] winning = scene.winningNumberCells.Select (TicketScene.Shows).ToArray ();
			Assert.Equal (scene.numberMatch.numbers.Take (5).Select (number => number.ToString ()), winning);
			for (int row = 0; row < TicketScene.rows; row++) {
				Assert.Equal (scene.numberMatch.numbers [row + 5].ToString (), TicketScene.Shows (scene.rowCells [row]));
				// Bonus rows still win, but they show no matching number.
				Assert.Equal (Wins (scene, row) && !Bonus (scene, row), winning.Contains (TicketScene.Shows (scene.rowCells [row])));
			}
		}
	}

	[Fact]
	public void MatchOneTicketTurnsMatchesAndDoublesIntoImages ()
	{
		int doubles = 0;
		// Every winning number is 7, and the ticket shows it as image [0]. The extra frame lets
		// images replace the text. With the multiplier always on, a multiplied row shows image
		// [1].
		foreach (TicketScene scene in Tickets ("matchone", info => { info.multiplerPercentage = 100; info.amountOfMultiplers = 1; })) {
			Host.Frame ();
			Assert.All (scene.numberMatch.numbers.Take (5), number => Assert.Equal (7, number));
			Assert.All (scene.winningNumberCells, cell => Assert.Equal ("[0]", TicketScene.Shows (cell)));
			for (int row = 0; row < TicketScene.rows; row++) {
				string shown = TicketScene.Shows (scene.rowCells [row]);
				if (shown == "[1]") {
					doubles++;
					// A doubled row shows half its prize, so a $50 prize reads $25.
					Assert.Equal ("$" + Prize (scene, row) / 2, scene.prizes [row].myText.text);
				}
				Assert.Equal (Wins (scene, row) && !Bonus (scene, row), shown == "[0]" || shown == "[1]");
				Assert.NotEqual ("7", shown);
			}
		}
		Assert.NotEqual (0, doubles);
	}

	[Fact]
	public void SymbolTicketHasThreeOfAKindInWinningTriplesOnly ()
	{
		int winningTriples = 0;
		foreach (TicketScene scene in Tickets ("symbols")) {
			Host.Frame ();
			for (int row = 0; row < TicketScene.rows; row++) {
				string[] triple = scene.symbolCells [row].Select (TicketScene.Shows).ToArray ();
				// Row r shows symbols 3r to 3r+2, so row 1 shows numbers[3], numbers[4] and
				// numbers[5].
				Assert.Equal (scene.numberMatch.numbers.Skip (row * 3).Take (3).Select (symbol => "[" + symbol + "]"), triple);
				bool threeOfAKind = triple.Distinct ().Count () == 1;
				Assert.Equal (Wins (scene, row) && !Bonus (scene, row), threeOfAKind);
				winningTriples += threeOfAKind ? 1 : 0;
			}
		}
		Assert.NotEqual (0, winningTriples);
	}

	[Fact]
	public void LegendTicketShowsTheLegendSymbolOnRowsUpToItsTier ()
	{
		int legendRows = 0;
		foreach (TicketScene scene in Tickets ("legend")) {
			Host.Frame ();
			NumberMatch draw = scene.numberMatch;
			for (int row = 0; row < TicketScene.rows; row++) {
				// Ranks 1 up to winArrayValue+1 show legend symbol 9, unless the ticket has a
				// bonus. For example, tier index 2 marks ranks 1 to 3.
				bool legendRow = draw.isWinner && !draw.bonusWinner1 && draw.winnerSort [row] <= draw.winArrayValue + 1;
				legendRows += legendRow ? 1 : 0;
				Assert.Equal ("[" + (legendRow ? 9 : draw.numbers [row]) + "]", TicketScene.Shows (scene.symbolCells [row] [0]));
			}
		}
		Assert.NotEqual (0, legendRows);
	}

	[Fact]
	public void PrizeCellsShowTheirPrizesAndLosingRowsNeedNoScratch ()
	{
		// Seed 1 draws a winning ticket, and charging the cost starts play.
		TicketScene scene = Ticket ("numbers", 1, info => info.multiplerPercentage = 0);
		scene.playerStats.ChargeCredits (5);
		for (int row = 0; row < TicketScene.rows; row++) {
			string prize = scene.prizes [row].myText.text;
			// A winning row reads its exact prize with no space after the $. A losing row reads
			// some table value written as "$ " plus the value.
			Assert.Contains (prize, Wins (scene, row) ? new[] { "$" + Prize (scene, row) } : scene.numberMatch.winValues.Select (value => "$ " + value));
		}
		// startBanner is set only once the last winning row is scratched, so losing rows need no
		// scratching.
		foreach (int row in Enumerable.Range (0, TicketScene.rows).Where (row => Wins (scene, row))) {
			Assert.False (scene.checkIfScratcherDone.startBanner);
			scene.ScratchPrize (row);
		}
		Assert.True (scene.checkIfScratcherDone.startBanner);
	}

	[Fact]
	public void MultiplierSplitsOnlyEvenPrizesAndNeverABonusRow ()
	{
		int multiplied = 0;
		foreach (TicketScene scene in Tickets ("numbers", info => info.multiplerPercentage = 100)) {
			for (int row = 0; row < TicketScene.rows; row++) {
				string label = TicketScene.Shows (scene.rowCells [row]);
				// A label such as "2X" gives a factor of 2, and a plain number gives 1.
				int factor = label.EndsWith ("X") ? int.Parse (label.TrimEnd ('X')) : 1;
				multiplied += factor > 1 ? 1 : 0;
				// A factor only lands on a prize it divides. For example, a $25 prize can't show
				// 2X.
				Assert.False (factor > 1 && (Bonus (scene, row) || Prize (scene, row) % factor != 0));
				if (Wins (scene, row)) {
					Assert.Equal ("$" + Prize (scene, row) / factor, scene.prizes [row].myText.text);
				}
			}
		}
		Assert.NotEqual (0, multiplied);
	}

	/// <summary>
	/// Reads the alpha of one pixel at mip level 0.
	/// </summary>
	static float Alpha (Texture2D layer, int x, int y)
	{
		return layer.GetPixels (x, y, 1, 1, 0) [0].a;
	}

	[Fact]
	public void PenClearsABandAlongItsPathOncePlayStarted ()
	{
		// The scratch layer is kept here, and it is the texture the host drew last.
		TicketScene scene = Ticket ("numbers", 1, scratchLayer: true);
		Texture2D layer = (Texture2D)Host.guiDraws.Last ();
		Assert.Equal ((480, 800), (layer.width, layer.height));
		TicketScene.Drag (100, 200, 400);
		scene.playerStats.ChargeCredits (5);
		TicketScene.Drag (-40, 100, 300);
		// Neither drag has cleared any pixel yet.
		Assert.All (layer.GetPixels (), pixel => Assert.Equal (1, pixel.a));

		Host.penHeld = true;
		Host.pen = new Vector2 (100, 400);
		Host.Frame ();
		// audio2 plays once the pen has been held across a frame, and it has stopped by the time
		// Drag returns.
		Assert.True (scene.soundController.audio2.isPlaying);
		TicketScene.Drag (100, 200, 400);
		Assert.False (scene.soundController.audio2.isPlaying);
		// The cleared band is clear on the path, partly clear 40 pixels away, and untouched at 60
		// pixels away and past the end of the path.
		Assert.InRange (Alpha (layer, 150, 400), 0, 0.1f);
		Assert.InRange (Alpha (layer, 150, 440), 0, 0.5f);
		Assert.Equal (1, Alpha (layer, 150, 460));
		Assert.Equal (1, Alpha (layer, 260, 400));
	}

	[Fact]
	public void ReadoutsShowTheWinnersAndTheWinOrNothing ()
	{
		TicketScene winner = Ticket ("numbers", 1);
		// Seed 1 draws 3 winners, while the losing seed 6 leaves the win text empty.
		Assert.Equal ("Amount of winners 3", winner.amountOfWinnersText.text);
		Assert.Equal ("$" + winner.numberMatch.winAmount, winner.winAmountText.text);
		TicketScene loser = Ticket ("numbers", 6);
		Assert.Equal ("Amount of winners 0", loser.amountOfWinnersText.text);
		Assert.Equal ("", loser.winAmountText.text);
	}

	[Fact]
	public void PlayedTicketIsDoneOnceAndPaysTheWinAfterTheCost ()
	{
		TicketScene scene = Ticket ("numbers", 1, scratchLayer: true);
		int creditsBefore = scene.playerStats.credits;
		scene.playerStats.ChargeCredits (5);
		scene.ScratchUntilDone ();

		Assert.True (scene.numberMatch.isWinner);
		Assert.True (scene.checkIfScratcherDone.startBanner && scene.checkIfScratcherDone.fadeInScratcher);
		// Credits are saved to PlayerPrefs as the balance before play, minus the $5 cost, plus the
		// win.
		Assert.Equal (creditsBefore - 5 + scene.numberMatch.winAmount, PlayerPrefs.GetInt ("Credits", 0));
		Host.guiDraws.Clear ();
		// Scratching again after the ticket is done draws nothing and pays nothing more.
		scene.ScratchPrize (0);
		Assert.Empty (Host.guiDraws);
		Assert.Equal (creditsBefore - 5 + scene.numberMatch.winAmount, PlayerPrefs.GetInt ("Credits", 0));
	}

	[Fact]
	public void MultiplierAtZeroPercentNeverShows ()
	{
		// Even with multiple winners always on, a 0% multiplier never puts an X label on any row.
		foreach (TicketScene scene in Tickets ("numbers", info => { info.multiplerPercentage = 0; info.multipleWinPercentage = 100; })) {
			Assert.DoesNotContain (scene.rowCells, cell => TicketScene.Shows (cell).EndsWith ("X"));
		}
	}
}
