// The start: a console program that plays Unity's part. It registers a builder per scene index,
// loads scene 0, runs frames and takes a player's taps as typed lines from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	static readonly StringBuilder output = new StringBuilder();
	static readonly Dictionary<Object, string> shown = new Dictionary<Object, string>();
	static readonly Dictionary<Object, float> shownAt = new Dictionary<Object, float>();

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.Write(Boot());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Do(line));
		}
	}

	/// <summary>A fresh start: registers the scenes, loads scene 0 and runs its first frame.</summary>
	public static string Boot()
	{
		PlayerLoop.Reset();
		PlayerPrefs.Reload();
		shown.Clear();
		shownAt.Clear();
		Debug.Sink = s => output.AppendLine("  log: " + s);
		Scene(0, "intro", IntroScene.Build);
		Scene(1, "menu", MenuScene.Build);
		Scene(2, "race", RaceScene.Build);
		Scene(3, "network race", NetworkScene.Build);
		SceneManager.LoadScene(0);
		Frame();
		return Report();
	}

	static void Scene(int index, string name, Action build) =>
		SceneManager.Register(index, () => { build(); output.AppendLine("  scene " + index + " (" + name + ") built"); });

	/// <summary>Runs one frame and notes the texts it changed.</summary>
	static void Frame()
	{
		PlayerLoop.Step();
		Collect(false);
	}

	/// <summary>Runs one typed line and returns what changed on screen and what the game logged.</summary>
	public static string Do(string line)
	{
		var parts = line.Trim().Split(' ', 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "tap":
				var button = Active<Button>().FirstOrDefault(b => b.name == arg);
				if (button == null) return "  no button " + arg + "\n";
				if (button.interactable) button.onClick.Invoke(); else output.AppendLine("  " + arg + " is not interactable");
				Frame();
				break;
			case "slide":
				int cut = arg.LastIndexOf(' ');
				var slider = cut < 0 ? null : Active<Slider>().FirstOrDefault(s => s.name == arg.Substring(0, cut));
				if (slider == null) return "  no slider " + arg + "\n";
				slider.value = float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture);
				Frame();
				break;
			case "key":
				Input.Press(Enum.Parse<KeyCode>(arg, true));
				Frame();
				break;
			case "gui":
				if (!GUILayout.Drawn.Contains("[" + arg + "]")) return "  no gui " + arg + "\n";
				GUILayout.Click(arg);
				Frame();
				break;
			case "type":
				var label = GUILayout.Drawn.Where(d => arg.StartsWith(d.Trim())).OrderByDescending(d => d.Length).FirstOrDefault();
				if (label == null) return "  no field " + arg + "\n";
				GUILayout.Type(label, arg.Substring(label.Trim().Length).Trim());
				Frame();
				break;
			case "wait":
				for (float t = float.Parse(arg, CultureInfo.InvariantCulture); t > 1e-4f; t -= PlayerLoop.FrameTime) Frame();
				break;
			case "look":
				var sb = new StringBuilder();
				sb.AppendLine("  buttons: " + string.Join(", ", Active<Button>().Select(b => b.name).Distinct()));
				sb.AppendLine("  sliders: " + string.Join(", ", Active<Slider>().Select(s => s.name + "=" + s.value.ToString("0.##"))));
				foreach (var t in Active<Text>()) sb.AppendLine("  " + t.name + ": " + t.text.Replace("\n", " | "));
				if (GUILayout.Drawn.Count > 0) sb.AppendLine("  gui: " + string.Join(" ", GUILayout.Drawn));
				return sb + Report();
			default:
				return "  lines: tap NAME, slide NAME VALUE, key KEY, gui LABEL, type LABEL TEXT, wait SECONDS, look\n";
		}
		return Report();
	}

	static IEnumerable<T> Active<T>() where T : Behaviour => Object.FindObjectsOfType<T>().Where(b => b.enabled);

	/// <summary>What was noted since the last report.</summary>
	static string Report()
	{
		Collect(true);
		var text = output.ToString();
		output.Clear();
		return text;
	}

	/// <summary>
	/// Notes the active texts that changed since they were last noted; between frames of one line,
	/// a text that keeps changing (a clock) is noted at most twice a second of game time.
	/// </summary>
	static void Collect(bool endOfLine)
	{
		foreach (var t in Active<Text>().Select(t => ((Object)t, t.text)).Concat(Object.FindObjectsOfType<TextMesh>().Select(t => ((Object)t, t.text))))
		{
			if (shown.TryGetValue(t.Item1, out var old) && old == t.Item2) continue;
			if (!endOfLine && shownAt.TryGetValue(t.Item1, out var at) && Time.time - at < 0.5f) continue;
			shown[t.Item1] = t.Item2;
			shownAt[t.Item1] = Time.time;
			if (!string.IsNullOrEmpty(t.Item2)) output.AppendLine("  " + t.Item1.name + ": " + t.Item2.Replace("\n", " | "));
		}
	}
}

/// <summary>Scene 0: the intro with its loading text, which opens the menu.</summary>
public static class IntroScene
{
	public static void Build()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var loading = new GameObject("LoadingText").AddComponent<Text>();
		var intro = new GameObject("Intro").AddComponent<Intro>();
		SceneKit.Set(intro, "loading", loading);
	}
}
