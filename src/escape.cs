using UnityEngine;

public class escape : MonoBehaviour {
	private GameObject target ;
	public static bool escapenow;
	float distance;
	// Use this for initialization
	void Start () {
		escapenow = false;
		target  = GameObject.Find("Capsule");
	}
	
	// Update is called once per frame
	void Update () {
	distance = Vector3.Distance(transform.position, target.transform.position);
		// Once within 25 units of Capsule the flag stays true; only Start clears it.
		if(distance<25)
		{
		
		escapenow = true;
		}
	} 
}
