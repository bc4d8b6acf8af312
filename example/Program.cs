// The engine's part for the garage and race screens: reads commands, one a line, builds each
// screen's objects as its scene file would, runs the frames and passes button presses in.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const float Frame = 0.02f;
	static string built;

	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
		Scene.Send("OnApplicationQuit");
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		int number;
		switch (words[0])
		{
			case "set":
				if (int.TryParse(words[2], out number))
					PlayerPrefs.SetInt(words[1], number);
				else
					PlayerPrefs.SetString(words[1], words[2]);
				break;
			case "lang":
				Localization.instance.currentLanguage = words[1];
				break;
			case "load":
				Application.LoadLevel(words[1]);
				Build(words[1], words.Length > 2 && words[2] == "reward");
				break;
			case "press":
				Find(words[1]).SendMessage(words[2]);
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); i > 0; i--)
					Scene.Step(Frame);
				break;
			case "show":
				Show();
				break;
			default:
				Console.Error.WriteLine("Unknown command: " + line);
				break;
		}
		// A level that the game loads itself is built after the command that asked for it.
		if (Application.loadedLevelName != built)
			Build(Application.loadedLevelName, false);
	}

	public static GameObject Find(string name)
	{
		return Scene.objects.Find(o => o.name == name);
	}

	// Clears the scene, builds the level's objects and runs its first frame.
	static void Build(string level, bool reward)
	{
		Scene.Clear();
		built = level;
		if (level == "Garage")
			Screens.Garage(reward);
		else if (level == "HalfMileTrack")
			Screens.HalfMileTrack();
		else
			Console.Error.WriteLine("No such level: " + level);
		Scene.Step(Frame);
	}

	static void Show()
	{
		foreach (GameObject o in Scene.objects)
		{
			if (!o.activeSelf)
				continue;
			UILabel label = o.GetComponent<UILabel>();
			UISprite sprite = o.GetComponent<UISprite>();
			UIButton button = o.GetComponent<UIButton>();
			if (label != null)
				Console.WriteLine(o.name + ": " + label.text);
			if (sprite != null)
				Console.WriteLine(o.name + ": fill " + sprite.fillAmount + ", colour " + sprite.color.r + " " + sprite.color.g + " " + sprite.color.b);
			if (button != null)
				Console.WriteLine(o.name + ": " + (button.isEnabled ? "enabled" : "disabled"));
		}
		if (built == "HalfMileTrack")
			Console.WriteLine("Arrow: " + Find("Arrow").transform.eulerAngles.z);
	}
}
