// The start: registers the scenes, loads "home" and runs the commands read from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	const string usage = "commands: click NAME | tap | hold left|right SECONDS | swipe left|right | wait SECONDS | show [NAME] | load NAME | add TYPE [TYPE...]";

	public static void Main ()
	{
		Scenes.Register ();
		Engine.LoadScene ("home");
		// As Unity, the loaded scene's first frame runs before any input.
		Engine.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	/// <summary>
	/// Runs one command line; blank lines and lines starting with # are skipped.
	/// </summary>
	public static void Run (string line)
	{
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words [0].StartsWith ("#")) {
			return;
		}
		Console.WriteLine ("> " + line.Trim ());
		try {
			switch (words [0]) {
			case "click": click (words [1]); break;
			case "tap": touch (Screen.width / 2f, Screen.width / 2f, 2); break;
			case "hold": touch (side (words [1], 0.25f), side (words [1], 0.25f), Math.Max (2, (int)Math.Round (number (words [2]) * 60f))); break;
			case "swipe": touch (side (words [1], 0.75f), side (words [1], 0.25f), 6); break;
			case "wait": Engine.Run (number (words [1])); break;
			case "show": if (words.Length > 1) show (words [1]); else show (); break;
			case "load": Engine.LoadScene (words [1]); Engine.Frame (); break;
			case "add": add (words); break;
			default: Console.WriteLine (usage); break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Console.WriteLine (usage);
		}
	}

	static float number (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The x that lies the given share of the width in from the named edge: left 0.25 is a quarter of
	/// the width, right 0.25 three quarters.
	/// </summary>
	static float side (string name, float quarter)
	{
		if (name != "left" && name != "right") {
			throw new ArgumentException (name);
		}
		return Screen.width * (name == "left" ? quarter : 1f - quarter);
	}

	/// <summary>
	/// Presses the button as the EventSystem would: pointer down and up on its handler, then onClick;
	/// not when it, or a CanvasGroup above it, is not interactable. One frame follows either way.
	/// </summary>
	static void click (string name)
	{
		GameObject go = GameObject.Find (name);
		Button button = go ? go.GetComponent<Button> () : null;
		if (button == null) {
			Console.WriteLine ("no active button " + name);
		} else if (!interactable (button)) {
			Console.WriteLine (name + " is not interactable");
		} else {
			try {
				go.GetComponent<IPointerDownHandler> ()?.OnPointerDown (new PointerEventData ());
				go.GetComponent<IPointerUpHandler> ()?.OnPointerUp (new PointerEventData ());
				button.onClick.Invoke ();
			} catch (Exception e) {
				Engine.ErrorCount++;
				Console.WriteLine ("ERROR " + e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}
		Engine.Frame ();
	}

	static bool interactable (Button button)
	{
		if (!button.interactable || !button.enabled) {
			return false;
		}
		for (Transform t = button.transform; t != null; t = t.parent) {
			CanvasGroup group = t.GetComponent<CanvasGroup> ();
			if (group != null && !group.interactable) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// One finger across the frames, halfway up the screen: Began, then Moved while it travels from
	/// fromX to toX (Stationary when they are the same), Ended on the last frame.
	/// </summary>
	static void touch (float fromX, float toX, int frames)
	{
		float last = fromX;
		for (int i = 0; i < frames; i++) {
			float x = frames > 2 ? fromX + (toX - fromX) * Math.Min (i, frames - 2) / (frames - 2) : fromX;
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : x != last ? TouchPhase.Moved : TouchPhase.Stationary;
			Engine.Touches = new[] { new Touch { position = new Vector2 (x, Screen.height / 2f), deltaPosition = new Vector2 (x - last, 0f), phase = phase } };
			last = x;
			Engine.Frame ();
		}
		Engine.Touches = new Touch[0];
	}

	static void show ()
	{
		foreach (Text t in Object.FindObjectsOfType<Text> ()) {
			if (t.enabled) {
				Console.WriteLine (t.name + ": " + t.text.Replace ("\n", "\\n"));
			}
		}
	}

	/// <summary>
	/// The active object's position, euler angles and scale, then each of its components' public
	/// fields of plain values (numbers, bools, strings, enums, vectors, colours), one a line.
	/// </summary>
	static void show (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go == null) {
			Console.WriteLine ("no active object " + name);
			return;
		}
		Console.WriteLine (name + ": position " + go.transform.position + ", euler angles " + go.transform.eulerAngles + ", scale " + go.transform.localScale);
		foreach (Component c in go.GetComponentsInChildren<Component> ()) {
			if (c.gameObject != go || c is Transform) {
				continue;
			}
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Type t = f.FieldType;
				if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color)) {
					Console.WriteLine (c.GetType ().Name + "." + f.Name + ": " + string.Format (CultureInfo.InvariantCulture, "{0}", f.GetValue (c)));
				}
			}
		}
	}

	/// <summary>
	/// A new object named after the first type, holding the components in order. Built as a prefab
	/// is, so the Inspector references left empty are filled before Awake: an object field gets a
	/// child of that name (a blank model), a component field the object's own component of that type
	/// or a child holding one, a material a new one, an audio clip one named after the field. Then one
	/// frame, so Start runs.
	/// </summary>
	static void add (string[] words)
	{
		List<Type> types = new List<Type> ();
		for (int i = 1; i < words.Length; i++) {
			Type type = componentType (words [i]);
			if (type == null) {
				Console.WriteLine ("no component type " + words [i]);
				return;
			}
			types.Add (type);
		}
		GameObject prefab = Engine.Prefab (words [1], go => {
			List<Component> added = new List<Component> ();
			foreach (Type type in types) {
				added.Add (go.AddComponent (type));
			}
			foreach (Component c in added) {
				fill (c);
			}
		});
		Object.Instantiate (prefab).name = words [1];
		Engine.Frame ();
	}

	static void fill (Component c)
	{
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue (c) as Object) {
				continue;
			}
			if (f.FieldType == typeof(GameObject)) {
				f.SetValue (c, Scenes.obj (f.Name, c.gameObject, typeof(MeshRenderer)));
			} else if (f.FieldType == typeof(Material)) {
				f.SetValue (c, new Material ((Shader)null));
			} else if (f.FieldType == typeof(AudioClip)) {
				f.SetValue (c, new AudioClip { name = f.Name });
			} else if (typeof(Component).IsAssignableFrom (f.FieldType) && !f.FieldType.IsAbstract) {
				f.SetValue (c, c.GetComponent (f.FieldType) ?? Scenes.obj (f.Name, c.gameObject, f.FieldType).GetComponent (f.FieldType));
			}
		}
	}

	/// <summary>
	/// A component type of the game or the stand-ins, by full name or by short name (the game's first).
	/// </summary>
	static Type componentType (string name)
	{
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly }) {
			foreach (Type t in a.GetTypes ()) {
				if (typeof(Component).IsAssignableFrom (t) && !t.IsAbstract && (t.FullName == name || t.Name == name)) {
					return t;
				}
			}
		}
		return null;
	}
}
