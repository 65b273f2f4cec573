/*
 * Holds the inspector settings of one scratcher ticket type, which NumberMatch reads. At Awake the
 * win chance is replaced by a fixed value for the cost: 27 for costs 1, 2, 20 and 25; 29 for 3; 25
 * for 5 and 100; 26 for 10, 15 and 50; and 20 for free tickets. Other costs keep their inspector
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScratcherInformation : MonoBehaviour {
	public string scratcherName;

	public int scratcherCost;

	public int amountOfWinningNumbers;

	public int amountOfChances;

	public int highestNumberRange;

	public int winPercentage;
	public int multipleWinPercentage;
	public int multiplerPercentage;
	public int bonusPercentage;

	public bool hasMultiplers;
	public int amountOfMultiplers;

	public bool hasBonuses;
	public int amountOfBonuses;

	public bool matchOnlyOneNumber;

	public int matchOneNumber;

	public bool isSymbolMatchingGame;
	public bool isPrizeLegendGame;
	public int amountOfSymbols;
	public bool highCardScratcher;
	public Sprite[] sprites;
	void Awake(){
		if (scratcherCost == 1 || scratcherCost == 2 || scratcherCost == 20  || scratcherCost == 25)
			winPercentage = 27;
		else if (scratcherCost == 3)
			winPercentage = 29;
		else if (scratcherCost == 5 || scratcherCost == 100)
			winPercentage = 25;
		else if (scratcherCost == 10  || scratcherCost == 15  || scratcherCost == 50)
			winPercentage = 26;
		else if (scratcherCost == 0) {
			winPercentage = 20;
		}
	}
}
