/*
 * Plays one scratcher as its Unity scene would: builds the scene, runs its first frame, presses
 * Play, scratches every prize cell until the ticket is done and prints what the ticket shows.
 * Usage: PlayTicket [cost] [kind]
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program 
{
	static readonly int[] costs = { 0, 1, 2, 3, 5, 10, 15, 20, 25, 50, 100 };
	static readonly string[] kinds = { "numbers", "matchone", "symbols", "legend" };

	public static int Main (string[] args)
	{
		int cost = 1;
		string kind = args.Length > 1 ? args [1] : "numbers";
		if (args.Length > 2 || (args.Length > 0 && !int.TryParse (args [0], out cost)) || !costs.Contains (cost) || !kinds.Contains (kind)) {
			Console.WriteLine ("usage: PlayTicket [cost: " + string.Join (", ", costs) + "] [kind: " + string.Join (", ", kinds) + "]");
			return 2;
		}

		TicketScene scene = new TicketScene (cost, kind);
		Host.Frame ();
		int creditsBefore = scene.playerStats.credits;
		scene.playerStats.ChargeCredits (cost);
		scene.ScratchUntilDone ();

		Console.WriteLine (kind + " ticket, cost " + cost);
		if (scene.winningNumberCells.Length > 0) {
			Console.WriteLine ("winning numbers: " + string.Join (" ", scene.winningNumberCells.Select (TicketScene.Shows)));
		}
		for (int row = 0; row < TicketScene.rows; row++) {
			string symbols = string.Join (" ", scene.symbolCells [row].Select (TicketScene.Shows));
			Console.WriteLine ("row " + (row + 1) + ": " + (symbols + " " + TicketScene.Shows (scene.rowCells [row])).Trim () + " | " + scene.prizes [row].myText.text);
		}
		Console.WriteLine (scene.amountOfWinnersText.text);
		Console.WriteLine ("win: " + scene.winAmountText.text);
		Console.WriteLine ("done: " + scene.checkIfScratcherDone.startBanner);
		Console.WriteLine ("credits: " + creditsBefore + " before, " + scene.playerStats.credits + " after");
		return 0;
	}
}
