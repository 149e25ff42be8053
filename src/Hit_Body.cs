/*
 * Counts, in a shared static, each collision by a Bullet-tagged object.
 */
using UnityEngine;

public class Hit_Body : MonoBehaviour {
	public static int zombieCount;

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Bullet")
		{
			zombieCount++;
		}
	}
}
