/*
 * Moves the camera toward the first object tagged Enemy and follows it in slow motion; once
 * Hit_Body counts three zombies, it instead flies to DieCam and watches the dead dinosaur clone.
 */
using UnityEngine;

public class camaction : MonoBehaviour {
	public static bool bullethit;
	// Use this for initialization
	void Start () {
		// Static fields keep their value across scene loads, so the flag is reset here.
		bullethit = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Hit_Body.zombieCount>=3)
		{
			transform.position = Vector3.Lerp(transform.position,GameObject.Find("DieCam").transform.position ,3 * Time.deltaTime);
			transform.LookAt(GameObject.Find("NewDino_dead(Clone)").transform);
			Time.timeScale = .2f;
		}
		else
		{
		if (GameObject.FindWithTag("Enemy")!=null)
		{
			// The camera aims two units above the enemy's pivot.
			Vector3 position = new Vector3(GameObject.FindWithTag("Enemy").transform.position.x,GameObject.FindWithTag("Enemy").transform.position.y+2,GameObject.FindWithTag("Enemy").transform.position.z);
			transform.position = Vector3.Lerp(transform.position, position , 8 * Time.deltaTime);
			transform.LookAt(GameObject.FindWithTag("Enemy").transform);
			Time.timeScale = .2f;
		}
		}
	
	}
}
