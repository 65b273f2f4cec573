/*
 * Fills one prize cell for row whichRowToShow and can split its prize into a smaller shown amount
 * plus a multiplier label in the paired ShowNumbers text. Start reports losing rows to
 * checkScratcherScript and shows a random winValues entry. For a winning row it shows the row's
 * prize from prizesWonList instead. Then, when a percentage roll passes, it picks a multiplier
 * tier from the prize size and divides the prize by that tier's factor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowPrizes : MonoBehaviour 
{
	public Text myText;
	public int whichRowToShow;

	public NumberMatch numberMatchScript;
	public ScratcherInformation scratcherInformationScript;
	public ShowNumbers showNumberChancesScript;

	public CheckIfScratcherDone checkScratcherScript;

	/// <summary>
	/// Tier index where 0 to 3 mean 2X, 5X, 10X and 20X; −1 blocks multipliers for bonus rows. The
	/// field starts at 0.
	/// </summary>
	private int currentGameMaxMultipler;

	void Awake()
	{
		checkScratcherScript = checkScratcherScript.GetComponent<CheckIfScratcherDone> ();
	}

	void Start () 
	{
		// Same winner rule as ShowNumbers: the row loses when amountOfWinners is below its
		// winnerSort.
		if (numberMatchScript.amountOfWinners < numberMatchScript.winnerSort [whichRowToShow]) {
			checkScratcherScript.ScratchedPrizes (whichRowToShow);
		}
			
		// Random.Range(0, 9) yields indices 0 to 8.
		myText.text = "$ " + numberMatchScript.winValues [UnityEngine.Random.Range (0, 9)];
			
		if (numberMatchScript.isWinner && numberMatchScript.amountOfWinners 
			>= numberMatchScript.winnerSort [whichRowToShow]) {
			
			// winnerSort is 1-based, so winnerSort 1 reads prizesWonList[0].
			myText.text = "$" + numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1];
		}

		if (numberMatchScript.bonusWinner1 && numberMatchScript.winnerSort [whichRowToShow] - 1 == 0) {
			currentGameMaxMultipler = -1;
		}

		if (numberMatchScript.bonusWinner2 && numberMatchScript.winnerSort [whichRowToShow] - 1 == 1) {
			currentGameMaxMultipler = -1;
		}

		// The roll yields 0–99, so a multiplerPercentage of 30 passes on 30 of the 100 values.
		int percentRandom = UnityEngine.Random.Range (0, 100);

		if (scratcherInformationScript.scratcherCost > 0 && scratcherInformationScript.hasMultiplers 
			&& scratcherInformationScript.multiplerPercentage > percentRandom) 
		{

			if (currentGameMaxMultipler != -1) {
				// Tiers are chosen from the prize compared with the ticket cost, largest first.
				// Example: cost 2, prize 40 and four multipliers give tier 2 or 3, that is 10X or
				// 20X.
				if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 20
				    && scratcherInformationScript.amountOfMultiplers == 4) {
					currentGameMaxMultipler = UnityEngine.Random.Range (2, 4);
				} else if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 10
				    && scratcherInformationScript.amountOfMultiplers >= 3) {
					currentGameMaxMultipler = UnityEngine.Random.Range (1, 3);
				} else if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 5
				    && scratcherInformationScript.amountOfMultiplers >= 2) {
					currentGameMaxMultipler = UnityEngine.Random.Range (0, 2);
				} else if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 2
				    && scratcherInformationScript.amountOfMultiplers >= 1) {
					currentGameMaxMultipler = 0;
				}
			}

			float tempValue;
			float modValue;

			// A tier is shown only when the prize divides evenly by its factor; otherwise the full
			// prize stays shown with no label.
			if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 2
			    && currentGameMaxMultipler == 0 && scratcherInformationScript.amountOfMultiplers >= 1) {
				tempValue = (float)numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 2;

				modValue = tempValue % 1;

				if (modValue == 0) {
					myText.text = "$" + numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 2;
					showNumberChancesScript.myText.text = "2X";
				}
			} 

			if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 5
			    && currentGameMaxMultipler == 1) {
				
				tempValue = (float)numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 5;

				modValue = tempValue % 1;

				if (modValue == 0) {
					myText.text = "$" + numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 5;
					showNumberChancesScript.myText.text = "5X";
				}
			} 

			if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 10
			    && currentGameMaxMultipler == 2) {
				
				tempValue = (float)numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 10;

				modValue = tempValue % 1;

				if (modValue == 0) {
					myText.text = "$" + numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 10;
					showNumberChancesScript.myText.text = "10X";
				}
			} 

			if (numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] >= scratcherInformationScript.scratcherCost * 20
			    && currentGameMaxMultipler == 3) {
				
				// Example: prize 40 at 20X gives 2.0, so the cell shows $2 and the number cell
				// shows 20X. Prize 50 gives 2.5 and stays shown as $50.
				tempValue = (float)numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 20;

				modValue = tempValue % 1;

				if (modValue == 0) {
					myText.text = "$" + numberMatchScript.prizesWonList [numberMatchScript.winnerSort [whichRowToShow] - 1] / 20;
					showNumberChancesScript.myText.text = "20X";
				}
			} 
		}
	}
}
