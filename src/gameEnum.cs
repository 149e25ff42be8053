/*
 * Holds the PlayerPrefs key strings that other scripts share, so every reader and writer of a
 * saved unlock flag uses the same key.
 */
using UnityEngine;

public class gameEnum : MonoBehaviour {

	public static string totmoney = "totmoney";
	public static string LevelsUnlocked = "LevelsUnlocked1";
	public static string GunNumber1 = "bike1data11";
	public static string GunNumber2 = "bike2data21";
	public static string GunNumber3 = "bike3data31";
	public static string GunNumber4 = "bike4data41";
	public static string GunNumber5 = "bike4data51";

	public static string gplusclicked = "gplus";
	// Use this for initialization
	void Start () {
	
	}
	
}
