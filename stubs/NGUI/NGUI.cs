// Stand-in for the NGUI interface library: widgets keep what the scripts set and draw nothing;
// Localization reads "KEY = text" lines from Resources/<language>.txt beside the assembly.
using System;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class Localization
{
	public static Localization instance = new Localization();
	public string currentLanguage = "English";

	// Answers the key itself when the language has no text for it.
	public static string Localize(string key)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", instance.currentLanguage + ".txt")))
		{
			int split = line.IndexOf('=');
			if (split > 0 && line.Substring(0, split).Trim() == key)
				return line.Substring(split + 1).Trim();
		}
		return key;
	}
}
