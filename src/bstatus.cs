using UnityEngine;

public class bstatus : MonoBehaviour {
	public int count;
	private int bulletcount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Bullet")
		{
			print("hit");
			// Only colliders tagged Bullet add to the count.
			bulletcount++;
		}
	}
}
