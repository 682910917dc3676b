// Stand-in for the Unity player: it builds the scenes the engine would load from the scene files, runs the
// frames and takes the player's input as typed commands, one a line from standard input.
//   dotnet run --project example [-- prefs-file] [--amazon]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Start must run first: it registers the three scenes and loads the first one. After that, each
/// Execute works on whatever scene is current. Both return the log gathered since the last call,
/// through Output.
/// </summary>
public static class Player
{
	/// <summary>
	/// This text is printed after an unknown command, so keep it in step with the cases in Run's
	/// switch.
	/// </summary>
	public const string Commands = "press <ButtonType> [Building], click <object>, tap <object>, touch, swipe left|right, send <object> <method> [arg], wait <seconds>, show [object], load <scene>, pause, resume, quit";

	// Starts the "Loading" scene with the prefs of that file (none: in memory only).
	public static string Start(string prefsFile, bool amazon)
	{
		// With the invariant culture, the "N0" labels, the printed vectors and Parse's
		// int.TryParse give the same text on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.RegisterScene("Loading", LoadingScene);
		Engine.RegisterScene("Main", MainScene.Build);
		Engine.RegisterScene("Examples", ExamplesScene.Build);
		// The prefs are loaded before any scene is built, so scripts that read save data when they
		// wake see the stored values. Main always passes a file name, so the in-memory case only
		// comes from other callers.
		if (prefsFile != null) PlayerPrefs.Load(prefsFile);
		MainScene.amazon = amazon;
		Engine.LoadScene("Loading");
		Engine.Run(0.5f);
		return Output();
	}

	/// <summary>
	/// Scene.Make leaves a root object inactive, so the LoadingUI waits to wake until its
	/// loadingText child and its label exist.
	/// </summary>
	static void LoadingScene()
	{
		LoadingUI loading = Scene.Add<LoadingUI>("Loading", null);
		loading.loadingText = Scene.Make("LoadingText", loading.transform).transform;
		loading.gameObject.AddComponent<UILabel>().text = "Loading...";
		// Activating the object last makes the LoadingUI wake with loadingText already set.
		loading.gameObject.SetActive(true);
	}

	// Runs one command and returns what it printed.
	public static string Execute(string line)
	{
		// Only spaces split words and empty entries are dropped, so "  click   Foo " gives
		// ["click", "Foo"]. A blank line returns "" without calling Output, so the log is not
		// drained and Main prints nothing.
		string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return "";
		// Run returns an error text or null. An error goes into the engine log, so it comes out
		// through Output in order with the other logged lines.
		string error = Run(word);
		if (error != null) Engine.Write(error);
		return Output();
	}

	static string Run(string[] word)
	{
		string arg = word.Length > 1 ? word[1] : null;
		// rest joins every word after the command with one space, so "click Shop Button" looks up
		// "Shop Button". Runs of spaces inside a name collapse to one.
		string rest = word.Length > 1 ? string.Join(" ", word, 1, word.Length - 1) : null;
		switch (word[0])
		{
			case "press": return arg == null ? "Usage: press <ButtonType> [Building]" : Press(arg, word.Length > 2 ? word[2] : null);
			case "click":
				GameObject clicked = Find(rest);
				if (clicked == null) return "No object " + rest;
				// A DefaultPreviewButton is clicked directly while it is active. Any other object
				// goes through UIButton.Click, and a false result is reported as not shown or
				// disabled.
				if (clicked.GetComponent<DefaultPreviewButton>() is DefaultPreviewButton preview && clicked.activeInHierarchy) preview.Click();
				else if (!UIButton.Click(clicked)) return rest + " is not shown or is disabled";
				return Touched();
			case "tap":
				GameObject tapped = Find(rest);
				if (tapped == null) return "No object " + rest;
				// A tap needs only that the object exists. Unlike click and press, it does not
				// check whether the object is shown.
				EasyTouch.Tap(tapped);
				return Touched();
			case "touch":
				EasyTouch.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
				return Touched();
			case "swipe":
				if (arg != "left" && arg != "right") return "Usage: swipe left|right";
				EasyTouch.Swipe(new Vector2(arg == "left" ? -300 : 300, 0));
				return Touched();
			case "send":
				GameObject receiver = Find(arg);
				// Here the object name is the single word arg, not rest, so a name containing a
				// space cannot receive a message.
				if (receiver == null || word.Length < 3) return "Usage: send <object> <method> [arg]";
				// DontRequireReceiver keeps a method name that nothing answers from raising an
				// error.
				receiver.SendMessage(word[2], word.Length > 3 ? Parse(word[3]) : null, SendMessageOptions.DontRequireReceiver);
				return Touched();
			case "wait":
				// wait advances game time by exactly the given seconds, with no extra tenth added
				// through Touched.
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "Usage: wait <seconds>";
				Engine.Run(seconds);
				return null;
			case "show": return rest == null ? ShowAll() : ShowObject(rest);
			case "load":
				Engine.LoadScene(arg ?? "");
				// After a load, a tenth of a second is run so the new scene gets frames before the
				// output is gathered.
				Engine.Run(0.1f);
				return null;
			case "pause":
				Engine.Pause(true);
				// Pausing also calls PlayerPrefs.Save, so stored progress is written at each
				// pause.
				PlayerPrefs.Save();
				return null;
			case "resume":
				Engine.Pause(false);
				Engine.Run(0.1f);
				return null;
			case "quit":
				Engine.Quit();
				return null;
			default: return "Unknown command: " + word[0] + ". Commands: " + Commands;
		}
	}

	// A touch on the screen takes a tenth of a second of game time.
	static string Touched()
	{
		Engine.Run(0.1f);
		return null;
	}

	/// <summary>
	/// The order of the checks decides the type. "1" becomes int 1, "true" becomes a bool, and
	/// "1.5" becomes float 1.5. "1e3" fails the int and bool checks and becomes float 1000, and
	/// anything else stays a string.
	/// </summary>
	static object Parse(string value)
	{
		if (int.TryParse(value, out int i)) return i;
		if (bool.TryParse(value, out bool b)) return b;
		if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return value;
	}

	// The active object of that name, else an inactive one; "name#2" is the second active one.
	public static GameObject Find(string name)
	{
		// hash must be above 0, so "#2" is looked up as a plain name. A suffix that is not a
		// number, as in "Label#x", also falls back to Engine.Find.
		int hash = name == null ? -1 : name.LastIndexOf('#');
		// For "Label#2", Skip(1) passes over the first active "Label". A count of 0 or below skips
		// nothing and gives the first one.
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
			return Engine.Objects().Where(o => o.activeInHierarchy && o.name == name.Substring(0, hash)).Skip(n - 1).FirstOrDefault();
		return name == null ? null : Engine.Find(name);
	}

	// Shown: active, and not parked off screen by a slide-out panel (x at 500 or beyond).
	public static bool Shown(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		// Every ancestor is checked. A shop panel parked at x = -500 hides all of its buttons, and
		// once a tween toward 0 reaches -499 they count as shown.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (Math.Abs(t.localPosition.x) >= 500) return false;
		return true;
	}

	static string Press(string type, string building)
	{
		// Enum.TryParse here is case-sensitive and also accepts numeric text, so "3" parses even
		// when no button has that value.
		if (!Enum.TryParse(type, out ButtonType button)) return "Unknown button " + type;
		List<ButtonTrigger> all = Engine.Objects().Select(o => o.GetComponent<ButtonTrigger>()).Where(b => b != null && b.button == button).ToList();
		// With a building given, only FastTravelButtons whose buildingToTravel text matches it
		// remain. Every other trigger type drops out.
		if (building != null) all = all.Where(b => b is FastTravelButton f && f.buildingToTravel.ToString() == building).ToList();
		// Among matching buttons, the first shown one in Engine.Objects order is the one pressed.
		ButtonTrigger shown = all.FirstOrDefault(b => Shown(b.gameObject));
		if (shown == null) return "Button " + type + " is not shown";
		if (!UIButton.Click(shown.gameObject)) return "Button " + type + " is disabled";
		return Touched();
	}

	static string ShowAll()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in Engine.Objects().Where(Shown))
		{
			if (go.GetComponent<UILabel>() is UILabel label && label.text != "")
				text.AppendLine("label " + go.transform.parent?.gameObject.name + "/" + go.name + ": " + label.text);
			if (go.GetComponent<ButtonTrigger>() is ButtonTrigger b)
				text.AppendLine("button " + b.button + (b is FastTravelButton f ? " " + f.buildingToTravel : "") + (go.GetComponent<UIButton>().isEnabled ? "" : " (disabled)"));
		}
		return text.ToString().TrimEnd();
	}

	static string ShowObject(string name)
	{
		GameObject go = Find(name);
		if (go == null) return "No object " + name;
		Transform t = go.transform;
		StringBuilder text = new StringBuilder(go.name + (go.activeInHierarchy ? "" : " (inactive)") + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			text.Append("\n  " + c.GetType().Name + ":");
			// Only public instance fields are printed: primitives, enums, strings and UnityEngine
			// value types such as Vector3 or Color. Reference fields such as labels are left out.
			foreach (var f in c.GetType().GetFields().Where(f => !f.IsStatic && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType.IsValueType && f.FieldType.Namespace == "UnityEngine")))
				text.Append(" " + f.Name + "=" + f.GetValue(c));
			if (c is Renderer r) text.Append(" color=" + r.material.color + " texture=" + (r.material.mainTexture == null ? "none" : r.material.mainTexture.name));
			if (c is UIPopupList p) text.Append(" items=" + string.Join(",", p.items) + " value=" + p.value);
		}
		return text.ToString();
	}

	// What the stand-ins logged since the last command (repeats collapsed), then the status line.
	static string Output()
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < Engine.log.Count; i++)
		{
			int repeat = 1;
			// Only neighbouring equal lines collapse, so ["a", "a", "b", "a"] prints "a (x2)",
			// "b", "a".
			while (i + 1 < Engine.log.Count && Engine.log[i + 1] == Engine.log[i]) { repeat++; i++; }
			text.AppendLine(Engine.log[i] + (repeat > 1 ? " (x" + repeat + ")" : ""));
		}
		// The log is cleared here, so the next command's output starts empty.
		Engine.log.Clear();
		// The status line is added only when both the game manager and its UI manager exist.
		if (GameManager.gameManager && GameManager.gameManager.uiManager)
		{
			UIManager ui = GameManager.gameManager.uiManager;
			text.Append("== " + ui.buildingNameLabel.text + " | coins " + ui.coinsLabel.text + " | " + ui.coinsPerSecLabel.text);
		}
		return text.ToString().TrimEnd();
	}

	public static void Main(string[] args)
	{
		bool amazon = args.Contains("--amazon");
		// The first argument other than the flag names the prefs file, with "prefs.txt" as the
		// default.
		string prefs = args.FirstOrDefault(a => a != "--amazon") ?? "prefs.txt";
		Console.WriteLine(Start(prefs, amazon));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Each command is echoed, so a transcript of piped input shows every command above its
			// output.
			Console.WriteLine("> " + line);
			string output = Execute(line);
			if (output != "") Console.WriteLine(output);
			// After quit, Execute has already called Engine.Quit. Running out of input instead
			// reaches the Engine.Quit below.
			if (line.Trim() == "quit") return;
		}
		Engine.Quit();
	}
}
