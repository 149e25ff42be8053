/*
 * Holds only one static flag that other scripts can read and set.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public static bool frommenu;
}
