/*
 * Plays a two-second death camera: while the coroutine runs, the camera eases toward the DieCam
 * object and keeps facing the dead body. Afterwards it restores the saved start position, turns
 * this camera off and disables itself.
 */
using UnityEngine;
using System.Collections;

public class camermovement : MonoBehaviour {
	private GameObject target;
	Vector3 resetpos;
	bool startnow;
	// Use this for initialization
	void Start () 
	{
		target = GameObject.Find("DieCam");
		resetpos = Status.startpos;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// waitforcam sets startnow before its first yield, so only one coroutine is started per
		// activation.
		if(!startnow)
		StartCoroutine(waitforcam());
		if(startnow)
		{
			// Covers 0.6 times deltaTime of the remaining distance each frame, slowing as the
			// camera nears its target.
			transform.position = Vector3.Lerp(transform.position,GameObject.Find("DieCam").transform.position ,0.6f * Time.deltaTime); 
			transform.LookAt(GameObject.FindWithTag("deadbody").transform);
		}
	}
	//waiting for 2 seconds
	IEnumerator waitforcam()
	{
		startnow = true ;
		GetComponent<camermovement>().enabled = true;
		// WaitForSeconds counts scaled time, so the two seconds stretch if timeScale is below 1
		// before this line.
		yield return new WaitForSeconds(2);	 
		Time.timeScale = 1;
		startnow = false ;
		transform.position = resetpos;
		transform.camera.enabled = false ;
		if ( GameObject.Find("GunView")){
		GameObject.Find("GunView").transform.camera.nearClipPlane = 0.01f;
		}
		GameObject.Find("HeadShotTxt").guiText.text = string.Empty;
		GetComponent<camermovement>().enabled = false;
	
	}	
}
