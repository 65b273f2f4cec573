/*
 * Shows the win amount once, at Start, with a $ prefix, and leaves the text blank when the amount
 * is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDisplayWinAmount : MonoBehaviour 
{
	public Text myText;

	public NumberMatch numberMatchScript;

	void Awake()
	{
		myText.text = string.Empty;
	}

	void Start () 
	{
		if (numberMatchScript.winAmount > 0) {
			myText.text = "$" + numberMatchScript.winAmount;
		}
	}
}
