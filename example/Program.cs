// The example plays the engine's part: it starts IntroStory, then reads typed commands, one a line,
// until the input ends or the game quits. See README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Subscribed before Start so that log lines raised while the first scene loads, such as
		// "scene loaded: IntroStory", already reach the console.
		Host.Logged += Console.WriteLine;
		Start();
		string line;
		// The loop ends when a script calls Application.Quit, which sets Host.quit, or when
		// standard input runs out and ReadLine gives null.
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				Console.Write(Execute(line));
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is NullReferenceException) {
				// Bad numbers, booleans or key names from the Parse calls, and the null
				// dereference Convert hits when an argument names no object, are reported and the
				// loop goes on; any other exception ends the program.
				Console.WriteLine("cannot read that command: " + e.Message);
			}
		}
	}

	public static void Start()
	{
		Scenes.Register();
		Host.LoadScene("IntroStory");
	}

	/// <summary>Carries out one command; returns what it prints.</summary>
	public static string Execute(string line)
	{
		// At most four words: the fourth keeps the rest of the line, spaces included, so in "call
		// A M x y" the argument is "x y".
		string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		switch (words[0]) {
			case "call" when words.Length >= 3:
				var go = FindAny(words[1]);
				if (go == null) return "no object " + words[1] + "\n";
				if (!Call(go, words[2], words.Length > 3 ? words[3] : null)) return "no method " + words[2] + " on " + words[1] + "\n";
				break;
			case "set" when words.Length == 3:
				var control = FindAny(words[1]);
				var toggle = control?.GetComponent<Toggle>();
				var dropdown = control?.GetComponent<Dropdown>();
				if (toggle != null) toggle.isOn = bool.Parse(words[2]);
				else if (dropdown != null) dropdown.value = int.Parse(words[2]);
				else return "no toggle or dropdown " + words[1] + "\n";
				break;
			case "key" when words.Length == 2:
				// The key is only queued; it counts as released during the next Frame, so a "run
				// 1" is needed before a script can see it.
				Host.ReleaseKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "run" when words.Length == 2:
				for (int i = int.Parse(words[1]); i > 0 && !Host.quit; i--) Host.Frame();
				break;
			case "show":
				// A name that matches nothing gives null, so "show x" for a missing x lists every
				// active object, as a bare "show" does.
				return Show(words.Length > 1 ? FindAny(words[1]) : null);
			default:
				return "commands: call <object> <method> [argument] | set <object> <value> | key <KeyCode> | run <n> | show [object]\n";
		}
		// A scene load asked for by a called method or a changed control waits in Host until
		// Settle; show and the usage line return above and never load one.
		Host.Settle();
		return "";
	}

	/// <summary>The object of that name or path, active or not; an active one first.</summary>
	public static GameObject FindAny(string name)
	{
		// The fallback reaches objects that GameObject.Find skips as inactive, taking the first
		// match in Host.objects order.
		return GameObject.Find(name) ?? Host.objects.FirstOrDefault(o => o.Matches(name, false));
	}

	/// <summary>Calls the method on whichever of the object's scripts has it, as a button, animation event or contact would.</summary>
	static bool Call(GameObject go, string method, string argument)
	{
		foreach (var script in go.GetComponents<MonoBehaviour>()) {
			var m = Host.Method(script, method);
			if (m == null) continue;
			var parameters = m.GetParameters();
			Host.Call(script, m, parameters.Length == 0 ? new object[0] : new[] { Convert(argument, parameters[0].ParameterType) });
			return true;
		}
		return false;
	}

	static object Convert(string argument, Type type)
	{
		// A missing argument gives an empty string for a string parameter; for int, float or bool
		// it makes Parse throw.
		if (type == typeof(string)) return argument ?? "";
		if (type == typeof(int)) return int.Parse(argument);
		if (type == typeof(float)) return float.Parse(argument, CultureInfo.InvariantCulture);
		if (type == typeof(bool)) return bool.Parse(argument);
		// Any other parameter type reads the argument as an object name: GameObject gets the
		// object, Collision2D wraps it as the other body, and a component type gets that component
		// of the object.
		var go = FindAny(argument);
		if (type == typeof(GameObject)) return go;
		if (type == typeof(Collision2D)) return new Collision2D(go);
		return go.GetComponent(type);
	}

	static string Show(GameObject only)
	{
		var text = new StringBuilder();
		text.AppendLine("scene " + Application.loadedLevelName + ", state " + StateManager.gameState + ", timeScale " + Time.timeScale);
		// With an object given, it and every descendant, matched by path prefix, are listed
		// whether active or not; with none, every active object.
		foreach (var go in Host.objects)
			if (only == null ? go.activeInHierarchy : go == only || go.path.StartsWith(only.path + "/"))
				text.AppendLine(Describe(go));
		return text.ToString();
	}

	static string Describe(GameObject go)
	{
		var line = new StringBuilder(go.path);
		if (!go.activeInHierarchy) line.Append(" [inactive]");
		foreach (var c in go.GetComponents<Component>()) {
			if (c is Text t) line.Append(" text \"" + t.text + "\"");
			if (c is Toggle toggle) line.Append(" isOn " + toggle.isOn);
			if (c is Slider s) line.Append(" slider " + s.value + "/" + s.maxValue + " colour " + s.colors.disabledColor);
			if (c is Button b && !b.interactable) line.Append(" not interactable");
			if (c is Dropdown d) line.Append(" options " + string.Join(",", d.options.Select(o => o.text)) + " value " + d.value);
			if (c is SpriteRenderer r && r.sprite != null) line.Append(" sprite " + r.sprite.name);
			if (c is Image i && i.sprite != null) line.Append(" sprite " + i.sprite.name);
			if (c is Animator a) foreach (var p in a.parameters) line.Append(" " + p.Key + "=" + p.Value);
			if (c is TouchController tc)
				foreach (TouchableControl control in tc.sticks.Cast<TouchableControl>().Concat(tc.touchZones))
					line.Append(" " + control.name + (control.hidden ? " hidden" : " shown") + (control.disabled ? " disabled" : ""));
		}
		if (go.transform.position.sqrMagnitude > 0) line.Append(" position " + go.transform.position);
		if (go.transform.rotation.w != 1) line.Append(" rotation " + go.transform.rotation);
		return line.ToString();
	}
}
