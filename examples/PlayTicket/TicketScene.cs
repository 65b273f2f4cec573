/*
 * Does the Unity scene's part for one scratcher: builds the ticket of a kind (numbers, matchone,
 * symbols or legend) from the real components, wired and set as the scene's inspector would, on a
 * 480 x 800 screen. Sprites and the scratch texture are blank placeholders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Constructing it only adds the components; nothing runs until Host.Frame. The host calls Awake,
/// Start and Update in the order the components were added here.
/// </summary>
public class TicketScene 
{
	/// <summary>
	/// Doubles as the ticket's amountOfChances, so CheckIfScratcherDone calls the ticket done once
	/// all five prize rows are marked.
	/// </summary>
	public const int rows = 5;

	public ScratcherInformation scratcherInformation;
	public NumberMatch numberMatch;
	public PlayerStats playerStats;
	public CheckIfScratcherDone checkIfScratcherDone;
	public SoundController soundController;
	public TicketBase ticketBase;
	public GameObject[] winningNumberCells = new GameObject[0];
	// Each row's number cell, or in symbols and legend its multiplier label.
	public GameObject[] rowCells = new GameObject[rows];
	/// <summary>
	/// Empty lists for numbers and matchone. In symbols each row holds three symbol Images, and in
	/// legend it holds one.
	/// </summary>
	public List<GameObject>[] symbolCells = new List<GameObject>[rows];
	public ShowPrizes[] prizes = new ShowPrizes[rows];
	public Text amountOfWinnersText;
	public Text winAmountText;

	public TicketScene (int cost, string kind)
	{
		// Added first so that Camera.main, the first Camera the host finds, is this 480 x 800
		// screen.
		new GameObject ("Main Camera").AddComponent<Camera> ().pixelRect = new Rect (0, 0, 480, 800);

		// Sprites named "0" to "9", so Shows prints a symbol as, for example, "[7]".
		Sprite[] sprites = new Sprite[10];
		for (int i = 0; i < sprites.Length; i++) {
			sprites [i] = new Sprite { name = i.ToString () };
		}

		GameObject scratcher = new GameObject ("Scratcher");
		scratcherInformation = scratcher.AddComponent<ScratcherInformation> ();
		scratcherInformation.scratcherName = kind;
		scratcherInformation.scratcherCost = cost;
		scratcherInformation.amountOfWinningNumbers = 5;
		scratcherInformation.amountOfChances = rows;
		scratcherInformation.highestNumberRange = 30;
		scratcherInformation.multipleWinPercentage = 40;
		scratcherInformation.hasMultiplers = true;
		scratcherInformation.amountOfMultiplers = 4;
		scratcherInformation.multiplerPercentage = 30;
		scratcherInformation.hasBonuses = true;
		scratcherInformation.amountOfBonuses = 1;
		scratcherInformation.bonusPercentage = 10;
		scratcherInformation.matchOnlyOneNumber = kind == "matchone";
		scratcherInformation.matchOneNumber = 7;
		scratcherInformation.isSymbolMatchingGame = kind == "symbols";
		scratcherInformation.isPrizeLegendGame = kind == "legend";
		scratcherInformation.amountOfSymbols = kind == "legend" ? 9 : 8;
		scratcherInformation.sprites = sprites;

		numberMatch = scratcher.AddComponent<NumberMatch> ();
		numberMatch.scratcherInformationScript = scratcherInformation;
		// One slot per row, all starting at 0.
		numberMatch.prizesWonList = new List<int> { 0, 0, 0, 0, 0 };
		numberMatch.prizeAmounts = new List<int> { 1, 2, 3, 5, 10, 20, 25, 50, 100, 200, 250, 500, 1000, 2000 };

		playerStats = new GameObject ("PlayerStats").AddComponent<PlayerStats> ();
		checkIfScratcherDone = scratcher.AddComponent<CheckIfScratcherDone> ();
		checkIfScratcherDone.numberMatchScript = numberMatch;
		checkIfScratcherDone.playerStatsScript = playerStats;
		// Filled one per row in the loop below, where each cell's whichnum is its row.
		checkIfScratcherDone.prizeCells = new WhichNumberAmI[rows];

		GameObject sound = new GameObject ("Sound");
		// The Image comes first so the sound button has a graphic whose sprite can be swapped; the
		// tests read it.
		sound.AddComponent<Image> ();
		soundController = sound.AddComponent<SoundController> ();
		soundController.audioClip = new[] { new AudioClip (), new AudioClip (), new AudioClip (), new AudioClip () };
		soundController.audio = sound.AddComponent<AudioSource> ();
		soundController.audio2 = sound.AddComponent<AudioSource> ();
		soundController.spriteImages = new[] { new Sprite { name = "sound off" }, new Sprite { name = "sound on" } };
		soundController.soundOn = 1;

		bool numberCells = kind == "numbers" || kind == "matchone";
		if (numberCells) {
			winningNumberCells = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				// A null label makes the cell's own Text its label. winningNumberShow counts from
				// 1.
				ShowNumbers winningNumber = AddShowNumbers<Text> ("Winning number " + (i + 1), null);
				winningNumber.winningNumberShow = i + 1;
				winningNumberCells [i] = winningNumber.gameObject;
			}
		}
		for (int row = 0; row < rows; row++) {
			ShowNumbers shownNumber = null;
			symbolCells [row] = new List<GameObject> ();
			if (numberCells) {
				shownNumber = AddShowNumbers<Text> ("Number " + row, null);
				shownNumber.whichRowToShow = row;
				rowCells [row] = shownNumber.gameObject;
			} else {
				// The stub refuses a second graphic on one object, so the Image cells cannot carry
				// a Text. Each row gets one shared label Text instead.
				rowCells [row] = new GameObject ("Label " + row);
				Text label = rowCells [row].AddComponent<Text> ();
				int symbolsInRow = kind == "symbols" ? 3 : 1;
				for (int i = 0; i < symbolsInRow; i++) {
					shownNumber = AddShowNumbers<Image> ("Symbol " + row, label);
					// Symbols are numbered across the ticket. In symbols, row 2's second cell is 2
					// * 3 + 1 = 7; in legend, row 2 is simply 2.
					shownNumber.whichRowToShow = row * symbolsInRow + i;
					symbolCells [row].Add (shownNumber.gameObject);
				}
			}

			GameObject prizeCell = new GameObject ("Prize " + row);
			prizes [row] = prizeCell.AddComponent<ShowPrizes> ();
			prizes [row].myText = prizeCell.AddComponent<Text> ();
			prizes [row].whichRowToShow = row;
			prizes [row].numberMatchScript = numberMatch;
			prizes [row].scratcherInformationScript = scratcherInformation;
			// The row's last cell made: its number cell, or in symbols its third symbol.
			prizes [row].showNumberChancesScript = shownNumber;
			prizes [row].checkScratcherScript = checkIfScratcherDone;
			checkIfScratcherDone.prizeCells [row] = prizeCell.AddComponent<WhichNumberAmI> ();
			checkIfScratcherDone.prizeCells [row].whichnum = row;
			// Rows are 120 pixels apart and 80 high, so they never overlap. Row 0 spans y 620 to
			// 700 and row 4 spans 140 to 220, all between x 320 and 460.
			prizeCell.AddComponent<RectTransform> ().rect = new Rect (320, 620 - row * 120, 140, 80);
		}

		ticketBase = new GameObject ("Ticket").AddComponent<TicketBase> ();
		// A blank 64 x 64 texture, opaque white.
		ticketBase.scratchFore = new Texture2D (64, 64);
		ticketBase.checkScratcherScript = checkIfScratcherDone;
		ticketBase.playerStatsScript = playerStats;

		GameObject readouts = new GameObject ("Readouts");
		TestDisplayAmountOfWinners amountOfWinners = readouts.AddComponent<TestDisplayAmountOfWinners> ();
		// The chained assignment keeps the readout's Text so Program can print it.
		amountOfWinners.myText = amountOfWinnersText = readouts.AddComponent<Text> ();
		amountOfWinners.numberMatchScript = numberMatch;
		TestDisplayWinAmount winAmount = new GameObject ("Win amount").AddComponent<TestDisplayWinAmount> ();
		winAmount.myText = winAmountText = winAmount.gameObject.AddComponent<Text> ();
		winAmount.numberMatchScript = numberMatch;
	}

	// A cell of type T (a Text or a symbol Image) that shows a number; its multiplier label goes to
	// label, or to its own Text.
	ShowNumbers AddShowNumbers<T> (string name, Text label) where T : Component, new()
	{
		// T goes on first so that GetComponent<Text> finds it when T is Text. For an Image cell
		// without a label, myText stays null.
		GameObject cell = new GameObject (name);
		cell.AddComponent<T> ();
		ShowNumbers shownNumber = cell.AddComponent<ShowNumbers> ();
		shownNumber.myText = label ?? cell.GetComponent<Text> ();
		shownNumber.numberMatchScript = numberMatch;
		shownNumber.scratcherInformationScript = scratcherInformation;
		shownNumber.checkScratcherScript = checkIfScratcherDone;
		return shownNumber;
	}

	// Drags the pen across the prize cell.
	public void ScratchPrize (int row)
	{
		// Drags along the cell's vertical middle. For row 0 that is y 660, with x at 320, 340 and
		// so on up to 440: seven held frames, all inside the cell.
		Rect cell = checkIfScratcherDone.prizeCells [row].GetComponent<RectTransform> ().rect;
		Drag (cell.x, cell.x + cell.width, cell.y + cell.height / 2);
	}

	// Holds the pen down, moves it 20 pixels a frame from fromX towards toX and lifts it.
	public static void Drag (float fromX, float toX, float y)
	{
		// Held before the first move, so every moved frame counts as scratching. If fromX is not
		// below toX, only the lift frame runs.
		Host.penHeld = true;
		for (float x = fromX; x < toX; x += 20) {
			Host.pen = new Vector2 (x, y);
			Host.Frame ();
		}
		// The lift frame lets the host see the release: held before, not held now.
		Host.penHeld = false;
		Host.Frame ();
	}

	// Scratches the prize cells in turn until the ticket is done.
	public void ScratchUntilDone ()
	{
		// Stops as soon as the banner is up, so a ticket takes at most five drags.
		for (int row = 0; row < rows && !checkIfScratcherDone.startBanner; row++) {
			ScratchPrize (row);
		}
	}

	// What a cell shows: its sprite's name in brackets, or its text.
	public static string Shows (GameObject cell)
	{
		// An Image wins over a Text, so symbol cells print their sprite names.
		Image image = cell.GetComponent<Image> ();
		return image != null ? "[" + image.sprite.name + "]" : cell.GetComponent<Text> ().text;
	}
}
