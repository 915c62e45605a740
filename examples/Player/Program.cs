using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Does the Unity player's part: loads scene 0, then runs one step a line of standard input,
//   <seconds> [Name ...] [axis=value ...] [mouse=x,y] [mouse0|mouse1|mouse2] [click=x,y]
// (names and axes with _ for a space; only what the line lists is held during its step), and
// prints after each step the scenes shown, the texts that changed on screen and the lander.
public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.RegisterAll();
		Host.Load(0);
		var held = new HashSet<string>();
		var axes = new HashSet<string>();
		var shown = new Dictionary<Text, string>();
		var drawn = new List<string>();
		string line;
		for (int step = 1; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			var hold = new HashSet<string>();
			var setAxes = new HashSet<string>();
			var mouse = new bool[3];
			foreach (string[] w in words.Skip(1).Select(w => w.Replace('_', ' ').Split('=')))
			{
				if (w.Length == 1 && w[0].Length == 6 && w[0].StartsWith("mouse")) mouse[w[0][5] - '0'] = true;
				else if (w.Length == 1) hold.Add(w[0]);
				else if (w[0] == "mouse") Host.mousePosition = Point(w[1]);
				else if (w[0] == "click") Host.Click(Point(w[1]));
				else { Host.SetAxis(w[0], float.Parse(w[1])); setAxes.Add(w[0]); }
			}
			foreach (string name in held.Except(hold)) Host.Hold(name, false);
			foreach (string name in hold) Host.Hold(name);
			foreach (string name in axes.Except(setAxes)) Host.SetAxis(name, 0);
			for (int b = 0; b < 3; b++) Host.Mouse(b, mouse[b]);
			(held, axes) = (hold, setAxes);

			var scenes = new List<int> { Application.loadedLevel };
			var changes = new List<string>();
			for (float t = 0; t < float.Parse(words[0]) - 1e-4f; t += 0.02f)
			{
				Host.Frame();
				if (Application.loadedLevel != scenes.Last()) scenes.Add(Application.loadedLevel);
				changes.AddRange(Host.Drawn.Except(drawn).Select(d => "  gui: " + d));
				drawn = Host.Drawn;
				foreach (Text text in Host.Components<Text>().Where(x => x.enabled))
					if ((shown.TryGetValue(text, out string was) ? was : "") != text.text) changes.Add("  " + text.name + ": " + (shown[text] = text.text));
			}
			GameObject lander = GameObject.FindWithTag("Player") ?? GameObject.Find("Lander v3");
			Console.WriteLine($"step {step++}: scene {string.Join(" > ", scenes)}" + (lander != null ? ", lander at " + lander.transform.position : ""));
			foreach (string change in changes) Console.WriteLine(change);
		}
	}

	static Vector2 Point(string xy)
	{
		string[] p = xy.Split(',');
		return new Vector2(float.Parse(p[0]), float.Parse(p[1]));
	}
}
