using UnityEngine;

public class activerun : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// AI components stay off until Space is pressed.
		GetComponent<FreeAI>().enabled = false;
		GetComponent<DistanceActive>().enabled = false;
		GetComponent<AICount>().enabled = false;

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			GetComponent<FreeAI>().enabled = true;
			GetComponent<DistanceActive>().enabled = true;
			GetComponent<AICount>().enabled = true;

		}
	}
}
