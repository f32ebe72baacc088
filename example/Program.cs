// The start: does the engine's part only. Builds scene 0 (the menu) and runs frames on commands read
// from standard input, one a line. What the commands print goes to standard output; the log
// (Debug.Log, print, audio, ads, sign-in, exceptions) goes to standard error.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// BuildScene must be set before Load, which calls it. The first Frame then sends Start and Update
// to the menu's behaviours.
Host.BuildScene = Scenes.Build;
Host.Load(0);
Host.Frame();
string line;
// Stops at the end of input or when Run returns false for quit; the prefs are saved only after
// that.
while ((line = Console.ReadLine()) != null && Run(line.Trim()))
{
}
PlayerPrefs.Save();

static bool Run(string line)
{
	// A count of 2 keeps all after the first word as one argument: "click Play Game" gives "click"
	// and "Play Game".
	string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	string arg = words.Length > 1 ? words[1] : "";
	try
	{
		switch (words.Length > 0 ? words[0] : "")
		{
			case "level": Host.Load(int.Parse(arg)); Host.Frame(); break;
			case "frames": for (int i = int.Parse(arg); i > 0; i--) Host.Frame(); break;
			// The key name is matched ignoring case. An unknown name throws ArgumentException,
			// caught below.
			case "key": Host.Press(Enum.Parse<KeyCode>(arg, true)); Host.Frame(); break;
			case "click": if (Click(arg)) Host.Frame(); break;
			case "fire": Host.MouseButton(0); Host.Frame(); break;
			case "zoom": Host.MouseButton(1); Host.Frame(); break;
			// A single number, as in "look 5", makes d[1] throw IndexOutOfRangeException, caught
			// below.
			case "look": float[] d = Numbers(arg); Host.MouseMove(d[0], d[1]); Host.Frame(); break;
			case "screen": foreach (GuiItem item in Host.Drawn) Console.WriteLine(item.Kind + " " + item.Rect + " " + item.Text); break;
			case "prefs": foreach (string pref in Host.Prefs) Console.WriteLine(pref); break;
			case "show": Show(arg); break;
			case "quit": return false;
			case "": break;
			default: Console.WriteLine("commands: level N, frames N, key NAME, click X Y, click TEXT, fire, zoom, look DX DY, screen, prefs, show NAME, quit"); break;
		}
	}
	catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
	{
		// Only parse, argument and index errors end here; any other exception leaves Run.
		Console.WriteLine("bad argument: " + line);
	}
	return true;
}

static float[] Numbers(string text)
{
	// Invariant culture, so "0.5" reads the same under every locale.
	return text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
}

// A point, or the middle of the button drawn last frame with that text.
static bool Click(string arg)
{
	string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Two numbers make a point; anything else is button text, so "click 10" looks for a button
	// labelled 10.
	if (parts.Length == 2 && parts.All(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
	{
		float[] point = Numbers(arg);
		Host.Touch(point[0], point[1]);
		return true;
	}
	// When buttons share a text, the last one drawn wins.
	GuiItem button = Host.Drawn.LastOrDefault(item => item.Kind == "Button" && item.Text == arg);
	if (button == null)
	{
		Console.WriteLine("no button: " + arg);
		return false;
	}
	// Touches the middle: a rect at x 100, width 200 is hit at x 200.
	Host.Touch(button.Rect.x + button.Rect.width / 2, button.Rect.y + button.Rect.height / 2);
	return true;
}

static void Show(string name)
{
	// Searches Host.Objects, so prefabs taken out of the scene are not found, while inactive
	// objects are.
	GameObject g = Host.Objects.FirstOrDefault(o => o.name == name);
	if (g == null)
	{
		Console.WriteLine("no object: " + name);
		return;
	}
	Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " position=" + g.transform.position);
	foreach (Component c in g.GetComponents<Component>())
		Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3))
			.Select(f => " " + f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture))));
}
