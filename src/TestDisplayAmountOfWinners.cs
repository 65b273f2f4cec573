/*
 * Shows numberMatchScript.amountOfWinners in a Text, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDisplayAmountOfWinners : MonoBehaviour 
{
	public Text myText;

	public NumberMatch numberMatchScript;

	void Update () 
	{
		myText.text = "Amount of winners " + numberMatchScript.amountOfWinners;
	}
}
