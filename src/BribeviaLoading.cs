/*
 * Runs a loading screen that fades one object out and another in, spins this object every frame,
 * and animates trailing dots on the text.
 */
using UnityEngine;

public class BribeviaLoading : MonoBehaviour
{
	public GameObject timuzlogo;
	public GameObject plystore;
	public TextMesh loadingTxt;
	private void Awake()
	{
		loadingTxt.text = "Loading.";
		iTween.FadeTo(plystore, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			1.5,
			"delay",
			0
		}));
		iTween.FadeFrom(timuzlogo, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			2,
			"delay",
			2
		}));
		InvokeRepeating("loadingprogress", 1f, 0.5f);
	}

	private void Update()
	{
		transform.Rotate(Vector3.back * 3f);
	}

	private void loadingprogress()
	{
		loadingTxt.text = loadingTxt.text + ".";
		// When a fourth dot would make the text 11 characters long, it resets instead, so the text
		// cycles through one to three dots.
		if (loadingTxt.text.Length > 10)
		{
			loadingTxt.text = "Loading.";
		}
	}
}
