/*
 * Runs the game's scripts from the console. Main builds the named scene, then passes each typed
 * line to Run, which turns it into engine frames, a collision message or a position change. After
 * each line, Print lists every object with its components and their fields. Click, key and hit
 * take one frame or message, and wait runs as many 1/60-second frames as the seconds need.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// Plays the engine's part: builds a scene, runs each typed command as the engine would, and prints the scene after it.
public static class Program
{
	const float Frame = 1f / 60;

	public static void Main(string[] args)
	{
		if (args.Length != 1 || !Scenes.Build(args[0]))
			Console.WriteLine("scenes: Loading, Store, Target, Hunt");
		else
			for (string line = ""; line != null; line = Console.ReadLine())
			{
				if (line != "" && !Run(line))
					Console.WriteLine("commands: click X Y, key NAME, hit NAME, move NAME X Y Z, wait SECONDS");
				Print();
			}
	}

	// false for an unknown command, or an object that is not in the scene
	public static bool Run(string line)
	{
		// Any missing word, bad number or unknown key name throws and is caught below, so it ends
		// as false. A line of only spaces gives an empty array, so words[0] throws too.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words[0])
			{
				case "click":
					Engine.Frame(Frame, new Vector3(Number(words[1]), Number(words[2]), 0), null);
					return true;
				case "key":
					Engine.Frame(Frame, null, Enum.Parse<KeyCode>(words[1]));
					return true;
				case "hit":
					GameObject target = Find(words[1]), bullet = new GameObject("Bullet") { tag = "Bullet" };
					target.SendMessage("OnCollisionEnter", new Collision(bullet));
					return true;
				case "move":
					Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
					return true;
				case "wait":
					// The seconds are rounded to whole frames: wait 0.5 gives 30 frames, and wait
					// 0.005 rounds 0.3 down to none.
					for (float frames = MathF.Round(Number(words[1]) / Frame); frames-- > 0; )
						Engine.Frame(Frame, null, null);
					return true;
			}
		}
		catch (Exception)
		{
		}
		return false;
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
	static GameObject Find(string name) => Engine.scene.Find(thing => thing.name == name) ?? throw new ArgumentException(name);

	static void Print()
	{
		Console.WriteLine($"level {Application.loadedLevelName}, timeScale {Time.timeScale}");
		foreach (GameObject thing in Engine.scene)
		{
			Console.WriteLine(thing.name + (thing.activeInHierarchy ? "" : " (inactive)") + (thing.tag == "Untagged" ? "" : ", tag " + thing.tag));
			foreach (Component component in thing.components)
			{
				string text = "  " + component.GetType().Name + (component is Behaviour behaviour ? (behaviour.enabled ? " on" : " off") : "") + (component is GUITexture texture ? ", screen rect " + texture.GetScreenRect() : "");
				// DeclaredOnly leaves out fields that a script inherits from its base classes.
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
					if (field.GetValue(component) is var value && (field.FieldType.IsValueType || value is string || value is UnityEngine.Object))
						text += $", {field.Name} {(value is UnityEngine.Object link ? link.name : value)}";
				Console.WriteLine(text);
			}
		}
	}
}
