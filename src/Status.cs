/*
 * Stores its object's position at Awake in a static, which the last Status to wake overwrites.
 */
using UnityEngine;

public class Status : MonoBehaviour {
	public static Vector3 startpos;

	void Awake () {
		startpos = transform.position;
	}
}
