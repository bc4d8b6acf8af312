using UnityEngine;
using Xunit;

// The stand-ins keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's screens as a player would, each test from a fresh save.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Localization.instance.currentLanguage = "English";
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Run(line);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return Program.Find(name).GetComponent<T>();
	}

	protected static string Label(string name)
	{
		return Find<UILabel>(name).text;
	}

	protected static bool Shown(string name)
	{
		return Program.Find(name).activeSelf;
	}
}
