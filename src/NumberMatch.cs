/*
 * Sets up one scratch ticket's outcome when the object wakes. It builds a prize table from the
 * ticket cost and shuffles the numbers 1..highestNumberRange and the slots 1..amountOfChances. It
 * then rolls whether the ticket wins, which prize tier it hits, whether each bonus applies, and
 * how many spots share the prize and for how much each. Results stay in public fields (isWinner,
 * winAmount, winArrayValue, amountOfWinners, prizesWonList, numbers, winnerSort) for other
 * components to read. All settings come from the linked ScratcherInformation, which must be
 * assigned before Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberMatch : MonoBehaviour {
	public ScratcherInformation scratcherInformationScript;
	public bool isWinner;
	public bool multipleWinners;
	public bool bonusWinner1;
	public bool bonusWinner2;
	public int amountOfWinners;
	public int winAmount;
	int winPercent;
	public int winAmountPercent;
	int mulipleWinPercent;
	int bonus1WinPercent;
	int bonus2WinPercent;
	int sumTotal;
	public int winArrayValue;

	// Use this for initialization
	void Awake () {
		// Must come first, because the tier lookups below index winValues, and winValues stays
		// empty for a cost that SetWinValues has no table for.
		SetWinValues (scratcherInformationScript.scratcherCost);
		// After the two fill loops, numbers holds 1..highestNumberRange (for a range of 30, that
		// is 1..30) and winnerSort holds 1..amountOfChances, each in order until shuffled.
		numbers = new int[scratcherInformationScript.highestNumberRange];
		winnerSort = new int[scratcherInformationScript.amountOfChances];
		for(int i = 0; i < numbers.Length; i++){
			numbers[i] = (i+1);
		}

		for(int i = 0; i < winnerSort.Length; i++){
			winnerSort[i] = (i+1);
		}
		RandomizeArray ();
		RandomizeArray2 ();
		// Random.Range with int arguments excludes the upper bound, so the percent rolls are 1..99
		// and winAmountPercent is 1..15000.
		winPercent = Random.Range (1, 100);
		winAmountPercent  = Random.Range (1, 15001);
		mulipleWinPercent = Random.Range (1, 100);
		bonus1WinPercent = Random.Range (1, 100);
		bonus2WinPercent = Random.Range (1, 100);
		sumTotal = 0;
			
		// With winPercentage 27 the ticket wins on rolls 73..99, which is 27 of the 99 possible
		// values; a loser keeps amountOfWinners at 0 and sumTotal at 0, so none of the split loops
		// run.
		if (winPercent >= (100 - scratcherInformationScript.winPercentage)) {
			isWinner = true;
		}
		if (isWinner == false) {
			amountOfWinners = 0;
		}
		// Bonuses are rolled independently of isWinner. The second bonus compares against double
		// the percentage, so with bonusPercentage 10 it hits on rolls 1..20 while the first hits
		// on 1..10, and it also needs exactly two bonuses configured.
		if (scratcherInformationScript.bonusPercentage >= bonus1WinPercent && scratcherInformationScript.hasBonuses == true) {
			bonusWinner1 = true;
		}
		if (scratcherInformationScript.bonusPercentage *2 >= bonus2WinPercent && scratcherInformationScript.hasBonuses == true && scratcherInformationScript.amountOfBonuses == 2) {
			bonusWinner2 = true;
		}
		if (isWinner == true) {
			// The bands are disjoint and cover 1..15000, so exactly one tier is picked: 6000
			// values (40%) for tier 0, then 5250, 1500, 1200, 600, 300, 146, 3, and a single value
			// for tier 8.
			if(winAmountPercent <= 6000){
				winAmount = winValues[0];
				winArrayValue = 0;
			}
			if (winAmountPercent > 6000 && winAmountPercent <= 11250) {
				winAmount = winValues[1];
				winArrayValue = 1;
			}
			if (winAmountPercent > 11250 && winAmountPercent <= 12750) {
				winAmount = winValues[2];
				winArrayValue = 2;
			}
			if (winAmountPercent > 12750 && winAmountPercent <= 13950) {
				winAmount = winValues[3];
				winArrayValue = 3;
			}
			if (winAmountPercent > 13950 && winAmountPercent <= 14550) {
				winAmount = winValues[4];
				winArrayValue = 4;
			}
			if (winAmountPercent > 14550 && winAmountPercent <= 14850) {
				winAmount = winValues[5];
				winArrayValue = 5;
			}
			if (winAmountPercent > 14850 && winAmountPercent <= 14996) {
				winAmount = winValues[6];
				winArrayValue = 6;
			}
			if (winAmountPercent > 14996 && winAmountPercent <= 14999) {
				winAmount = winValues[7];
				winArrayValue = 7;
			}
			if (winAmountPercent > 14999 && winAmountPercent <= 15000) {
				winAmount = winValues[8];
				winArrayValue = 8;
			}
			// Splitting needs a paid ticket, a prize of at least twice the cost and no higher than
			// tier 6, and a roll within multipleWinPercentage. Every paid table starts with the
			// cost itself, so the twice-the-cost test also keeps winArrayValue at 1 or more and
			// winValues[winArrayValue-1] below in range.
			if (scratcherInformationScript.scratcherCost > 0 && winAmount >= (scratcherInformationScript.scratcherCost*2) && winAmount <= winValues [6] && scratcherInformationScript.multipleWinPercentage >= mulipleWinPercent) {
				multipleWinners = true;
			
				// Picks 2..5 spots; when that exceeds amountOfChances it drops to the smaller of 3
				// and amountOfChances.
				amountOfWinners = Random.Range (2, 6);
				if(amountOfWinners > scratcherInformationScript.amountOfChances){
					amountOfWinners = Mathf.Min (3, scratcherInformationScript.amountOfChances);
					Debug.Log("amount of winners was more than chances so it changed to 3 winners or the chances");
				}
				if (scratcherInformationScript.scratcherCost > 0) {
					// Rerolls until the count is at most winAmount / cost in integer division:
					// with cost 5 and a prize of 10 the limit is 2, so only a roll of 2 ends the
					// loop.
					while (amountOfWinners > (winAmount / scratcherInformationScript.scratcherCost)) {
						amountOfWinners = Random.Range (2, 6);
					}
				}
				if (scratcherInformationScript.scratcherCost == 0) {
					amountOfWinners = 2;
				}

				// When the prize is more than twice the tier below it, the count is rerolled to 3
				// up to the smallest of 5, amountOfChances and winAmount / cost. Example: cost 1
				// and a prize of 50, whose lower tier is 20, gives 50 > 40, so 3..5 spots.
				if (winAmount > (winValues [winArrayValue-1] * 2)) {
					Debug.Log ("2 wins didnt work need 3 or more");
					amountOfWinners = Random.Range (3, Mathf.Min (6, scratcherInformationScript.amountOfChances + 1, winAmount / scratcherInformationScript.scratcherCost + 1));
				}


			}
			// A single spot carries the whole prize, and setting sumTotal to it keeps the split
			// loops below from running.
			if (multipleWinners == false) {
				amountOfWinners = 1;
				prizesWonList [0] = winAmount;
				sumTotal =  prizesWonList[0];
			}
		}

			// Each loop runs only for its own spot count and fills the spots with random
			// prizeAmounts entries until they add up exactly to winAmount. It ends only if some
			// combination of entries sums to winAmount, and prizesWonList must already hold that
			// many entries because it is indexed, not appended.
			while (sumTotal != winAmount && amountOfWinners == 2) {
			
				prizesWonList [0] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
				prizesWonList [1] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];

				sumTotal = prizesWonList [0] + prizesWonList [1];

			}
		while (sumTotal != winAmount && amountOfWinners == 3) {
		
			prizesWonList [0] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [1] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [2] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];

			sumTotal = prizesWonList [0] + prizesWonList [1] + prizesWonList [2];
			}
		while (sumTotal != winAmount && amountOfWinners == 4) {
			prizesWonList [0] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [1] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [2] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [3] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];

			sumTotal = prizesWonList [0] + prizesWonList [1] + prizesWonList [2] + prizesWonList [3];
		}
		while (sumTotal != winAmount && amountOfWinners == 5) {
			prizesWonList [0] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [1] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [2] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [3] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];
			prizesWonList [4] = prizeAmounts [Random.Range (0, prizeAmounts.Count)];

			sumTotal = prizesWonList [0] + prizesWonList [1] + prizesWonList [2] + prizesWonList [3] + prizesWonList [4];
		}

	}
	/// <summary>
	/// Shuffles numbers in place by swapping each position i with a random position in 0..i, so any
	/// order can come out.
	/// </summary>
	public void RandomizeArray(){
		for (int i = 0; i < numbers.Length; i++) {
			int temp = Random.Range (0, i + 1);
			int tempstorage = numbers [i];
			numbers [i] = numbers [temp];
			numbers [temp] = tempstorage;
		}
	}
	/// <summary>
	/// Same in-place shuffle, applied to winnerSort.
	/// </summary>
	void RandomizeArray2(){
		for (int i = 0; i < winnerSort.Length; i++) {
			int temp = Random.Range (0, i + 1);
			int tempstorage = winnerSort [i];
			winnerSort [i] = winnerSort [temp];
			winnerSort [temp] = tempstorage;
		}
	}
	/// <summary>
	/// Nine prize tiers for the ticket cost, ordered from the most likely roll band to the least;
	/// filled only by SetWinValues.
	/// </summary>
	public List<int> winValues = new List<int>();
	/// <summary>
	/// Per-spot prize amounts of the current ticket, read at indices 0 to amountOfWinners - 1.
	/// </summary>
	public List<int> prizesWonList = new List<int>();
	public List<int> prizeAmounts = new List<int>();
	/// <summary>
	/// Appends nine values for costs 0, 1, 2, 3, 5, 10, 15, 20, 25, 50 and 100, and leaves
	/// winValues empty for any other cost. It adds rather than replaces, so it relies on a single
	/// call on an empty list.
	/// </summary>
	void SetWinValues(int value){
		
		if (value == 0) {
			winValues.Add (1);
			winValues.Add (1);
			winValues.Add (2);
			winValues.Add (3);
			winValues.Add (5);
			winValues.Add (10);
			winValues.Add (20);
			winValues.Add (50);
			winValues.Add (100);
		} 
		if (value == 1) {
			winValues.Add (1);
			winValues.Add (2);
			winValues.Add (3);
			winValues.Add (5);
			winValues.Add (10);
			winValues.Add (20);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (500);
		}
		if (value == 2) {
			winValues.Add (2);
			winValues.Add (4);
			winValues.Add (5);
			winValues.Add (10);
			winValues.Add (20);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (200);
			winValues.Add (1000);
		}
		if (value == 3) {
			winValues.Add (3);
			winValues.Add (5);
			winValues.Add (10);
			winValues.Add (15);
			winValues.Add (25);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (500);
			winValues.Add (3000);
		}
		if (value == 5) {
			winValues.Add (5);
			winValues.Add (10);
			winValues.Add (20);
			winValues.Add (25);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (200);
			winValues.Add (1000);
			winValues.Add (5000);
		}
		if (value == 10) {
			winValues.Add (10);
			winValues.Add (20);
			winValues.Add (25);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (200);
			winValues.Add (250);
			winValues.Add (2500);
			winValues.Add (10000);
		}
		if (value == 15) {
			winValues.Add (15);
			winValues.Add (30);
			winValues.Add (50);
			winValues.Add (75);
			winValues.Add (100);
			winValues.Add (250);
			winValues.Add (500);
			winValues.Add (5000);
			winValues.Add (15000);
		}
		if (value == 20) {
			winValues.Add (20);
			winValues.Add (30);
			winValues.Add (40);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (500);
			winValues.Add (1000);
			winValues.Add (10000);
			winValues.Add (20000);
		}
		if (value == 25) {
			winValues.Add (25);
			winValues.Add (40);
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (250);
			winValues.Add (500);
			winValues.Add (1000);
			winValues.Add (10000);
			winValues.Add (25000);
		} 
		if (value == 50) {
			winValues.Add (50);
			winValues.Add (100);
			winValues.Add (200);
			winValues.Add (250);
			winValues.Add (300);
			winValues.Add (500);
			winValues.Add (2000);
			winValues.Add (20000);
			winValues.Add (50000);
		}
		if (value == 100) {
			winValues.Add (100);
			winValues.Add (200);
			winValues.Add (250);
			winValues.Add (500);
			winValues.Add (1000);
			winValues.Add (2000);
			winValues.Add (5000);
			winValues.Add (25000);
			winValues.Add (100000);
		}

	}
	public int[] numbers;
	public int[] winnerSort;
	public string[] abbreviations;
	public string[] symbolAbbreviations;
}
