/*
 * Tells when a ticket is done. ShowPrizes reports each losing prize row at its Start; once play
 * has started, every prize cell (a WhichNumberAmI whose whichnum is its row) that the held pen
 * passes over marks its row too. When the pen has just marked a prize and every row of the ticket
 * is marked, the banner and the fade turn on, so TicketBase stops drawing the scratch layer, and a
 * winning ticket pays its winAmount, once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckIfScratcherDone : MonoBehaviour 
{
	public bool startBanner;
	public bool fadeInScratcher;

	public NumberMatch numberMatchScript;
	public PlayerStats playerStatsScript;
	public WhichNumberAmI[] prizeCells;

	List<int> scratchedRows = new List<int> ();

	void Update () 
	{
		if (!playerStatsScript.startGame || startBanner || !Input.GetMouseButton (0)) {
			return;
		}

		bool markedPrize = false;
		foreach (WhichNumberAmI prizeCell in prizeCells) {
			if (RectTransformUtility.RectangleContainsScreenPoint (prizeCell.GetComponent<RectTransform> (), Input.mousePosition)) {
				ScratchedPrizes (prizeCell.whichnum);
				markedPrize = true;
			}
		}

		if (markedPrize && scratchedRows.Count == numberMatchScript.scratcherInformationScript.amountOfChances) {
			startBanner = true;
			fadeInScratcher = true;
			if (numberMatchScript.isWinner) {
				playerStatsScript.WinPayoutCredits (numberMatchScript.winAmount);
			}
		}
	}

	public void ScratchedPrizes (int row)
	{
		if (!scratchedRows.Contains (row)) {
			scratchedRows.Add (row);
		}
	}
}
