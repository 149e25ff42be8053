/*
 * Two seconds after start, this pauses game time and hides the gun view; clicking the close button
 * then resumes time, deactivates this object and shows the gun view again.
 */
using UnityEngine;
using System.Collections;

public class SetTarget : MonoBehaviour {
	private GUITexture closeButton;
	private GameObject GunView;
	void Start () {
		StartCoroutine(Wait());
	}
	//waiting for 2 seconds
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(2);
		closeButton=GUIUtils.FindAndFit("closeButton");
		
		GunView=GameObject.Find("GunView");
		GunView.SetActive(false);

		Time.timeScale=0;
		Application.targetFrameRate = 0; 
	}	
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			MovingControls(Input.mousePosition);
			
		}
	}
	void MovingControls(Vector2 position)
	{
		// The null check ignores clicks made during the two-second wait, before the button has
		// been found.
		if(closeButton!=null&&closeButton.GetScreenRect().Contains(position)&&closeButton.gameObject.activeInHierarchy)
			{
				Time.timeScale=1;
				Application.targetFrameRate = 60; 
				gameObject.SetActive(false);
				GunView.SetActive(true);
			}
	}
	
}
