// Small working replacement for the iTween library; see README.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		// Here a missing axis gives 0 and the move is linear, while iTween keeps that axis and
		// eases out by default.
		Vector3 from = target.transform.position, to = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
		Run(target, args, done => target.transform.position = Vector3.Lerp(from, to, done));
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		GUITexture texture = target.GetComponent<GUITexture>();
		Fade(texture, texture.alpha, Get(args, "a"), args);
	}

	// starts at "a" and fades back to the alpha it had
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		GUITexture texture = target.GetComponent<GUITexture>();
		float to = texture.alpha;
		Fade(texture, texture.alpha = Get(args, "a"), to, args);
	}

	static void Fade(GUITexture texture, float from, float to, Hashtable args) => Run(texture.gameObject, args, done => texture.alpha = from + (to - from) * done);
	static void Run(GameObject target, Hashtable args, Action<float> step) => target.AddComponent<iTween>().StartCoroutine(Tween(Get(args, "delay"), Get(args, "time"), step));
	static float Get(Hashtable args, string key) => Convert.ToSingle(args[key]);

	static IEnumerator Tween(float delay, float time, Action<float> step)
	{
		yield return new WaitForSeconds(delay);
		for (float done = 0; done < time; step(Math.Min(done / time, 1)))
		{
			yield return null;
			done += Time.deltaTime;
		}
	}
}
