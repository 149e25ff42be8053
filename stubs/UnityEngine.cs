// Stand-in for the Unity engine: what the scripts call, and the loop that the example drives; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Imitates the Unity classes that the scripts use: a scene list, script methods called by
/// reflection, and coroutines resumed in game time, all driven one frame at a time by Engine.Frame.
/// </summary>
public class Object
{
	public string name;

	/// <summary>
	/// This is only a null check, so unlike Unity an object is never reported as destroyed.
	/// </summary>
	public static implicit operator bool(Object thing) => thing != null;
}

public class GameObject : Object
{
	public string tag = "Untagged";
	public Transform transform;
	public List<Component> components = new();
	bool active = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.scene.Add(this);
	}

	public bool activeInHierarchy => active;
	public GUIText guiText => GetComponent<GUIText>();
	public static GameObject Find(string name) => Engine.scene.Find(thing => thing.active && thing.name == name);
	/// <summary>
	/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) => Engine.scene.Find(thing => thing.active && thing.tag == tag);
	public void SetActive(bool value) => active = value;
	public T GetComponent<T>() where T : Component => (T)components.Find(component => component is T);
	/// <summary>
	/// A message that no script answers is silently ignored here, while Unity by default logs an
	/// error.
	/// </summary>
	public void SendMessage(string methodName, object value) => components.ForEach(component => (component as MonoBehaviour)?.Call(methodName, value));

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T { gameObject = this, name = name };
		components.Add(component);
		return component;
	}
}

public class Component : Object
{
	public GameObject gameObject;

	public Transform transform => gameObject.transform;
	public Camera camera => GetComponent<Camera>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool awake, started;

	public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));
	public static void print(object message) => Debug.Log(message);

	IEnumerator Repeat(string methodName, float time, float repeatRate)
	{
		yield return new WaitForSeconds(time);
		while (true)
		{
			Call(methodName);
			yield return new WaitForSeconds(repeatRate);
		}
	}

	// calls a script's method by name; what it throws is written out and the frame goes on
	internal void Call(string methodName, params object[] args)
	{
		MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try
		{
			method?.Invoke(this, args);
		}
		catch (TargetInvocationException e)
		{
			Engine.Fail(e.InnerException);
		}
	}
}

public class Transform : Component
{
	public Vector3 position;
	public Vector3 eulerAngles;

	public void Rotate(Vector3 angles) => eulerAngles = eulerAngles + angles;

	public void LookAt(Transform target)
	{
		Vector3 to = target.position - position;
		// The angles come straight from Atan2 in the range -180 to 180 and are kept as they are,
		// whereas Unity reports eulerAngles in the range 0 to 360.
		eulerAngles = new Vector3((float)(-Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z)) * 180 / Math.PI), (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI), 0);
	}
}

public class Camera : Behaviour
{
	public float nearClipPlane = 0.3f;
}

public class GUITexture : Behaviour
{
	public Rect pixelInset;
	public float alpha = 1;

	// its position is in viewport units, its inset in pixels
	public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
}

public class GUIText : Behaviour
{
	public string text;
}

public class TextMesh : Component
{
	public string text;
}

public class Collision(GameObject gameObject)
{
	public GameObject gameObject = gameObject;
}

public struct Vector2
{
	public float x, y;

	public static implicit operator Vector2(Vector3 vector) => new Vector2 { x = vector.x, y = vector.y };
}

public struct Vector3(float x, float y, float z)
{
	public static readonly Vector3 back = new Vector3(0, 0, -1);
	public float x = x, y = y, z = z;

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt(Math.Pow(a.x - b.x, 2) + Math.Pow(a.y - b.y, 2) + Math.Pow(a.z - b.z, 2));
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Rect(float x, float y, float width, float height)
{
	public float x = x, y = y, width = width, height = height;

	public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
}

public class Time
{
	public static float timeScale = 1;
	public static float deltaTime;
}

public class Application
{
	public static int targetFrameRate;
	public static string loadedLevelName;

	// the level changes at the end of the frame
	public static void LoadLevel(string name) => Engine.levelToLoad = name;
}

public class Input
{
	public static Vector3 mousePosition;
	internal static bool mouseDown;
	internal static KeyCode? keyDown;

	public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	public static bool GetKeyDown(KeyCode key) => keyDown == key;
}

public enum KeyCode
{
	Space = 32
}

// kept in memory: a new run of the game starts with none
public class PlayerPrefs
{
	internal static Dictionary<string, object> values = new();

	public static string GetString(string key) => (string)values.GetValueOrDefault(key, "");
	public static void SetString(string key, string value) => values[key] = value;
	/// <summary>
	/// A key that holds a value of the other type throws InvalidCastException here, where Unity
	/// returns the default.
	/// </summary>
	public static int GetInt(string key) => (int)values.GetValueOrDefault(key, 0);
	public static void SetInt(string key, int value) => values[key] = value;
}

public class Debug
{
	public static void Log(object message) => System.Console.WriteLine(message);
}

public class WaitForSeconds(float seconds)
{
	public float seconds = seconds;
}

public class Screen
{
	public static int width = 1280, height = 720;
}

public class Engine
{
	public static List<GameObject> scene = new();
	internal static string levelToLoad;
	static float time;
	static List<(IEnumerator routine, float resumeAt)> routines = new();

	// a new run of the game on this level, as the device starts it
	public static void NewGame(string level)
	{
		LoadLevel(level);
		Time.timeScale = 1;
		PlayerPrefs.values.Clear();
	}

	static void LoadLevel(string level)
	{
		Scripts().ForEach(script => script.Call("OnDestroy"));
		scene.Clear();
		routines.Clear();
		Application.loadedLevelName = level;
		levelToLoad = null;
	}

	static List<MonoBehaviour> Scripts() => scene.Where(thing => thing.activeInHierarchy).SelectMany(thing => thing.components).OfType<MonoBehaviour>().ToList();

	public static void Frame(float seconds, Vector3? click, KeyCode? key)
	{
		time += Time.deltaTime = seconds * Time.timeScale;
		Input.mousePosition = click ?? Input.mousePosition;
		Input.mouseDown = click != null;
		Input.keyDown = key;
		var waiting = routines.ToArray();
		List<MonoBehaviour> scripts = Scripts();
		foreach (MonoBehaviour script in scripts.FindAll(script => !script.awake))
		{
			script.awake = true;
			script.Call("Awake");
		}
		foreach (MonoBehaviour script in scripts.FindAll(script => !script.started && script.enabled))
		{
			script.started = true;
			script.Call("Start");
		}
		foreach (MonoBehaviour script in scripts)
			if (script.started && script.enabled && script.gameObject.activeInHierarchy)
				script.Call("Update");
		foreach (var waited in waiting)
			if (time >= waited.resumeAt)
			{
				routines.Remove(waited);
				Resume(waited.routine);
			}
		if (levelToLoad != null)
			LoadLevel(levelToLoad);
	}

	// runs a coroutine on to its next yield: a WaitForSeconds waits in game time, anything else a frame
	internal static void Resume(IEnumerator routine)
	{
		try
		{
			if (routine.MoveNext())
				routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
		catch (Exception e)
		{
			Fail(e);
		}
	}

	internal static void Fail(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message);
}
