/*
 * Fills and shows one ticket cell from the number array shared through numberMatchScript.
 * Winning-number cells read slots 0–4 and player cells read slot whichRowToShow + 5. In symbol or
 * prize-legend games each cell first seeds its own slot, then every cell re-runs the triple checks
 * and winner placement on the same array. Update keeps image cells showing the sprite chosen by
 * their slot, so the sprites follow later rewrites of the array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowNumbers : MonoBehaviour 
{
	public Text myText;

	/// <summary>
	/// A value of 1 to 5 picks which winning number this cell shows, from slot 0 to 4; 0 marks a
	/// player cell that uses whichRowToShow instead.
	/// </summary>
	public int winningNumberShow;
	/// <summary>
	/// Row index for player cells: the text comes from slot whichRowToShow + 5, and winnerSort is
	/// read at this index.
	/// </summary>
	public int whichRowToShow;

	public NumberMatch numberMatchScript;
	public ScratcherInformation scratcherInformationScript;

	/// <summary>
	/// Random index in [0, amountOfWinningNumbers) of the winning number that is copied into a
	/// winning row.
	/// </summary>
	public int winNumberSelected;

	public CheckIfScratcherDone checkScratcherScript;

	void Awake()
	{
		checkScratcherScript = checkScratcherScript.GetComponent<CheckIfScratcherDone> ();
	}

	void Start () 
	{
		if (scratcherInformationScript.isPrizeLegendGame) {
			SetNumbersForPrizeLegend ();
		}

		// In match-one mode all five winning slots hold matchOneNumber, so a row wins exactly when
		// it shows that number.
		if (scratcherInformationScript.matchOnlyOneNumber) {
			numberMatchScript.numbers [0] = scratcherInformationScript.matchOneNumber;
			numberMatchScript.numbers [1] = scratcherInformationScript.matchOneNumber;
			numberMatchScript.numbers [2] = scratcherInformationScript.matchOneNumber;
			numberMatchScript.numbers [3] = scratcherInformationScript.matchOneNumber;
			numberMatchScript.numbers [4] = scratcherInformationScript.matchOneNumber;
		}
			
		if (!scratcherInformationScript.isSymbolMatchingGame && !scratcherInformationScript.isPrizeLegendGame) {
			// Example: winningNumberShow 3 shows numbers[2].
			if (winningNumberShow > 0 && winningNumberShow <= 5) {
				myText.text = "" + numberMatchScript.numbers [winningNumberShow - 1];
			}

			// A multiplier label already written to this text by ShowPrizes is kept; otherwise row
			// 2, for example, shows numbers[7].
			if (whichRowToShow >= 0 && winningNumberShow == 0 && myText.text != "2X" && myText.text != "5X" 
				&& myText.text != "10X" && myText.text != "20X") {
				
				myText.text = "" + numberMatchScript.numbers [whichRowToShow + 5];

				// In match-one mode a losing row must not show the matching number by chance, so
				// it shows numbers[25] instead.
				if(scratcherInformationScript.matchOnlyOneNumber && 
					numberMatchScript.numbers[whichRowToShow + 5] == scratcherInformationScript.matchOneNumber){

					Debug.Log (numberMatchScript.numbers [whichRowToShow + 5] ); 
					Debug.Log ("extra number" ); 
					myText.text = "" + numberMatchScript.numbers [25];
				}
			}

			winNumberSelected = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfWinningNumbers);

			// Rows whose winnerSort is at most amountOfWinners win. Example: with amountOfWinners
			// 2, rows with winnerSort 1 and 2 win and a row with 3 stays a loser.
			if (numberMatchScript.isWinner && numberMatchScript.amountOfWinners >= numberMatchScript.winnerSort [whichRowToShow] && winningNumberShow == 0) {
				
				// A bonus winner row keeps its own number instead of copying a winning one.
				if (numberMatchScript.bonusWinner1 && numberMatchScript.winnerSort [whichRowToShow] == 1) {
					return;
				}

				if (numberMatchScript.bonusWinner2 && numberMatchScript.winnerSort [whichRowToShow] == 2) {
					return;
				}

				if (myText.text != "2X" && myText.text != "5X" && myText.text != "10X" && myText.text != "20X") {
					// The match is written back into the shared array, so anything reading slot
					// whichRowToShow + 5 sees the winning value.
					numberMatchScript.numbers [whichRowToShow + 5] = numberMatchScript.numbers [winNumberSelected];
					myText.text = "" + numberMatchScript.numbers [winNumberSelected];
				}

			}
		}else if(scratcherInformationScript.isSymbolMatchingGame){
			SetNumbersForSymbolsGame ();

			// No triple (slots 0–2, 3–5 … 12–14) may start as three equal symbols, so the third
			// slot is rerolled until it differs. The loop can only end when amountOfSymbols is at
			// least 2.
			while(numberMatchScript.numbers[0] == numberMatchScript.numbers[1]
				&& numberMatchScript.numbers[1] == numberMatchScript.numbers[2])
			{
				numberMatchScript.numbers [2] = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
			}

			while(numberMatchScript.numbers[3] == numberMatchScript.numbers[4]
				&& numberMatchScript.numbers[4] == numberMatchScript.numbers[5])
			{
				numberMatchScript.numbers [5] = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
			}

			while(numberMatchScript.numbers[6] == numberMatchScript.numbers[7]
				&& numberMatchScript.numbers[7] == numberMatchScript.numbers[8])
			{
				numberMatchScript.numbers [8] = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
			}

			while(numberMatchScript.numbers[9] == numberMatchScript.numbers[10]
				&& numberMatchScript.numbers[10] == numberMatchScript.numbers[11])
			{
				numberMatchScript.numbers [11] = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
			}

			while(numberMatchScript.numbers[12] == numberMatchScript.numbers[13]
				&& numberMatchScript.numbers[13] == numberMatchScript.numbers[14])
			{
				numberMatchScript.numbers [14] = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
			}

			// Winning triples are then overwritten with one symbol repeated three times; triple k
			// wins when amountOfWinners >= winnerSort[k].
			if (numberMatchScript.isWinner) {
				if (numberMatchScript.amountOfWinners >= numberMatchScript.winnerSort [0]) {
					int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
					numberMatchScript.numbers [0] = value;
					numberMatchScript.numbers [1] = value;
					numberMatchScript.numbers [2] = value;
				}

				if (numberMatchScript.amountOfWinners >= numberMatchScript.winnerSort [1]) {
					int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
					numberMatchScript.numbers [3] = value;
					numberMatchScript.numbers [4] = value;
					numberMatchScript.numbers [5] = value;
				}

				if (numberMatchScript.amountOfWinners >= numberMatchScript.winnerSort [2]) {
					int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
					numberMatchScript.numbers [6] = value;
					numberMatchScript.numbers [7] = value;
					numberMatchScript.numbers [8] = value;
				}

				if (numberMatchScript.amountOfWinners >= numberMatchScript.winnerSort [3]) {
					int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
					numberMatchScript.numbers [9] = value;
					numberMatchScript.numbers [10] = value;
					numberMatchScript.numbers [11] = value;
				}

				if (numberMatchScript.amountOfWinners >= numberMatchScript.winnerSort [4]) {
					int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);
					numberMatchScript.numbers [12] = value;
					numberMatchScript.numbers [13] = value;
					numberMatchScript.numbers [14] = value;
				}
			}

			// Bonus triples draw from separate ranges, because Random.Range on ints excludes its
			// max: 0–2, then 4–5, then exactly 7. This way they are never three of a kind.
			for (int i = 0; i < scratcherInformationScript.amountOfChances; i++) {
				if (numberMatchScript.bonusWinner1 && numberMatchScript.winnerSort [i] == 1) {
					numberMatchScript.numbers [i * 3] = UnityEngine.Random.Range (0, 3);
					numberMatchScript.numbers [1 + i * 3] = UnityEngine.Random.Range (4, 6);
					numberMatchScript.numbers [2 + i * 3] = UnityEngine.Random.Range (7, 8);
				}

				if (numberMatchScript.bonusWinner2 && numberMatchScript.winnerSort [i] == 2) {
					numberMatchScript.numbers [i * 3] = UnityEngine.Random.Range (0, 3);
					numberMatchScript.numbers [1 + i * 3] = UnityEngine.Random.Range (4, 6);
					numberMatchScript.numbers [2 + i * 3] = UnityEngine.Random.Range (7, 8);
				}
			}
		}
	}

	void Update()
	{
		// Sprites are set again every frame from the shared array, so they pick up rewrites made
		// in any cell's Start.
		if (scratcherInformationScript.isSymbolMatchingGame) {
			LockInFinalNumbers ();
		}

		if (scratcherInformationScript.isPrizeLegendGame) {
			LockInFinalImages ();
		}

        // A match-one cell that shows the matching number or a 2X label has its Text destroyed at
        // once, as a cell holds one graphic, and gets an Image with sprites[0] or sprites[1], once.
        if (scratcherInformationScript.matchOnlyOneNumber && myText.text == scratcherInformationScript.matchOneNumber.ToString() && GetComponent<Image>() == null)
        {
            DestroyImmediate(GetComponent<Text>());
            this.gameObject.AddComponent<Image>();
            gameObject.GetComponent<Image>().sprite = scratcherInformationScript.sprites[0];
        }

        if(scratcherInformationScript.matchOnlyOneNumber && myText.text == "2X" && GetComponent<Image>() == null)
        {
            DestroyImmediate(GetComponent<Text>());
            this.gameObject.AddComponent<Image>();
            gameObject.GetComponent<Image>().sprite = scratcherInformationScript.sprites[1];
        }
	}

	void SetNumbersForSymbolsGame()
	{
		int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);

		// Only player cells whose index is below highestNumberRange seed their slot.
		if (winningNumberShow == 0 && whichRowToShow < scratcherInformationScript.highestNumberRange) {
			numberMatchScript.numbers [whichRowToShow] = value;
		}
	}


	void LockInFinalNumbers()
	{
		// The slot value is used directly as a sprite index, so every value in the array must be a
		// valid index into sprites.
		gameObject.GetComponent<Image> ().sprite = scratcherInformationScript.sprites [numberMatchScript.numbers [whichRowToShow]];
	}

	void LockInFinalImages()
	{
		gameObject.GetComponent<Image> ().sprite = scratcherInformationScript.sprites [numberMatchScript.numbers [whichRowToShow]];

		// Unless bonusWinner1 is set, winning rows show sprites[9]. A row qualifies when its
		// winnerSort is at most winArrayValue + 1; for example, winArrayValue 1 covers winnerSort
		// 1 and 2.
		if (numberMatchScript.isWinner && !numberMatchScript.bonusWinner1) {
			for (int i = 0; i < scratcherInformationScript.amountOfChances; i++) {
				if (numberMatchScript.winnerSort [whichRowToShow] <= numberMatchScript.winArrayValue + 1) {
					gameObject.GetComponent<Image> ().sprite = scratcherInformationScript.sprites [9];
				}
			}
		}
	}

	/// <summary>
	/// Same seeding as SetNumbersForSymbolsGame, used in the prize-legend layout.
	/// </summary>
	void SetNumbersForPrizeLegend()
	{
		int value = UnityEngine.Random.Range (0, scratcherInformationScript.amountOfSymbols);

		if (winningNumberShow == 0 && whichRowToShow < scratcherInformationScript.highestNumberRange) {
			numberMatchScript.numbers [whichRowToShow] = value;
		}
	}
}
