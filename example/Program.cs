// The start: loads the menu, then plays the game from commands typed one a line on stdin.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Reads the arguments, sets up the engine host, registers the scenes and loads the menu, then
	/// runs each line of stdin as one command until the input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		// The default prefs file is relative to the working directory; "--prefs" followed by a
		// value replaces it.
		string prefs = "playerprefs.txt";
		bool editor = false, free = false;
		for (int i = 0; i < args.Length; i++)
		{
			// A "--prefs" given as the last argument has no value, so it matches none of the
			// branches and is ignored. Any unknown argument is ignored too.
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--editor") editor = true;
			else if (args[i] == "--free") free = true;
		}
		// "--editor" turns on both Application.isEditor and Debug.isDebugBuild, so CDebug.Log
		// prints only when that flag is given.
		EngineHost.Setup(1280, 720, RuntimePlatform.LinuxPlayer, editor, editor, prefs);
		// Registration has to come before LoadScene, because LoadScene looks the name up among the
		// registered scenes.
		Scenes.Register(free);
		EngineHost.LoadScene("menu");
		// One frame here lets every behaviour in the menu run Start and one Update before the
		// first command is read.
		Commands.Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null) Commands.Run(line);
	}
}

/// <summary>
/// The typed commands. Each one but frames and show is followed by one frame, and by one more when
/// that frame loaded a scene, so the new scene has started.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Each frame advances game time by this amount scaled by Time.timeScale. At a scale of 1,
	/// "frames 30" is one game second; while paused at scale 0, game time and Invoke timers stand
	/// still.
	/// </summary>
	const float FrameTime = 1f / 30;
	/// <summary>
	/// Holds the object of the last press across commands so that release can send OnMouseUp to it.
	/// It is not cleared, so a second release sends OnMouseUp to the same object again.
	/// </summary>
	static GameObject pressed;

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame(FrameTime);
	}

	public static void Run(string line)
	{
		// Repeated spaces give no empty words, and a blank line returns at once without running a
		// frame.
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		try
		{
			switch (a[0])
			{
				// Both "frames" and "show" return here, so they run no trailing frame. A missing
				// count raises IndexOutOfRangeException, which the handler below reports.
				case "frames": Frames(int.Parse(a[1])); return;
				case "show": Show(Find(a[1], true)); return;
				// The key name must match a KeyCode member. The key stays down only for the next
				// frame, because Frame clears the keys at its end.
				case "key": EngineHost.Key(Enum.Parse<KeyCode>(a[1])); break;
				case "click": Click(Find(a[1])); break;
				case "mouse": EngineHost.MousePosition(new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0)); break;
				case "press": (pressed = Find(a[1])).SendMessage("OnMouseDown"); break;
				case "release":
					// Input.GetMouseButtonUp(0) is true only during the following frame. OnMouseUp
					// goes to the pressed object only if it still exists.
					EngineHost.MouseUp();
					if (pressed) pressed.SendMessage("OnMouseUp");
					break;
				case "touch":
					// Arguments are finger, phase, x and y. The touch replaces any earlier touch
					// with that finger, and after the frame it becomes Stationary, or is removed
					// if it Ended or was Canceled.
					EngineHost.Touch(int.Parse(a[1]), Enum.Parse<TouchPhase>(a[2]), new Vector2(float.Parse(a[3]), float.Parse(a[4])));
					break;
				case "collide": Collide(Find(a[1]), Find(a[2]), float.Parse(a[3])); break;
				// Only a level scene has a BotManager; in the menu this throws ArgumentException,
				// which is reported as an error. The named object's transform is passed as the
				// spawn place.
				case "spawn":
					(BotManager.Instance ? BotManager.Instance : throw new ArgumentException("no bots in this scene")).DoSpawn(Find(a[1]).transform);
					break;
				case "send": Find(a[1]).SendMessage(a[2], a.Length > 3 ? Argument(a[3]) : null); break;
				default: Console.WriteLine("unknown command: " + a[0]); return;
			}
			// If the trailing frame processed a pending load, the new scene has only been built
			// and woken. The extra frame runs its Start and first Update, so the next command sees
			// a started scene.
			int loads = EngineHost.SceneLoads;
			Frames(1);
			if (loads != EngineHost.SceneLoads) Frames(1);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			// Only argument, format and index errors are reported here; an exception of any other
			// type is not caught and ends Main.
			Console.WriteLine("cannot run '" + line + "': " + e.Message);
		}
	}

	/// <summary>An active object; for show, an inactive one too.</summary>
	static GameObject Find(string name, bool inactive = false) =>
		GameObject.Find(name) ?? (inactive ? EngineHost.Objects.FirstOrDefault(go => go.name == name) : null)
		?? throw new ArgumentException("no such object: " + name);

	/// <summary>
	/// Turns a send argument into a bool first, then an int, otherwise leaves it as text: "true"
	/// gives bool true, "5" gives int 5, and "5.0" stays the string "5.0".
	/// </summary>
	static object Argument(string text)
	{
		if (bool.TryParse(text, out bool b)) return b;
		if (int.TryParse(text, out int i)) return i;
		return text;
	}

	/// <summary>
	/// The click fires onClick only when the object has a Button, is active in the hierarchy and
	/// the button is interactable. For example, BuyInactive is made non-interactable in Scenes, so
	/// clicking it prints "cannot be clicked".
	/// </summary>
	static void Click(GameObject go)
	{
		var button = go.GetComponent<Button>();
		if (button && go.activeInHierarchy && button.interactable) button.onClick.Invoke();
		else Console.WriteLine(go.name + " cannot be clicked");
	}

	/// <summary>
	/// Each object gets a Collision naming the other one, with opposite x velocities and the same
	/// single contact at the midpoint. For example, with a at (0,0,0), b at (10,0,0) and speed 3,
	/// the contact is (5,0,0); a sees (3,0,0) and b sees (-3,0,0). The message goes to a first.
	/// </summary>
	static void Collide(GameObject a, GameObject b, float speed)
	{
		var contacts = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) * 0.5f } };
		a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = new Vector3(speed, 0, 0), contacts = contacts });
		b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = new Vector3(-speed, 0, 0), contacts = contacts });
	}

	/// <summary>
	/// Prints whether the object is active, the names of its direct children, then each component
	/// with its disabled mark and its public instance fields.
	/// </summary>
	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + ", children: "
			+ string.Join(", ", EngineHost.Objects.Where(c => c.transform.parent == go.transform).Select(c => c.name)));
		foreach (var c in EngineHost.Components(go))
		{
			// GetFields lists public fields only, so properties and private state are not printed.
			var fields = c.GetType().GetFields().Where(f => !f.IsStatic);
			string off = c is Behaviour b && !b.enabled ? " (disabled)" : "";
			Console.WriteLine("  " + c.GetType().Name + off + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Format(f.GetValue(c)))));
		}
	}

	/// <summary>
	/// A Unity object prints as its name, or as "null" when it is missing or destroyed. Arrays are
	/// formatted item by item, and anything else uses ToString.
	/// </summary>
	static string Format(object value)
	{
		if (value is UnityEngine.Object o) return o ? o.name : "null";
		if (value is Array array) return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
		return value?.ToString() ?? "null";
	}
}
