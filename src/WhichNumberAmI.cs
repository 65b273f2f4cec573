/*
 * Holds one inspector-set integer, whichnum, for other code to read.
 */
using UnityEngine;

public class WhichNumberAmI : MonoBehaviour 
{
	public int whichnum;
}
