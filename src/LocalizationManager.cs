using System.Collections.Generic;
using UnityEngine;

// Texts from the "strings" file in Resources, one "KEY=text" a line.
public class LocalizationManager : MonoBehaviour
{
	public static LocalizationManager instance;
	Dictionary<string, string> texts = new Dictionary<string, string>();

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		foreach (string line in Resources.Load<TextAsset>("strings").text.Split('\n'))
		{
			int i = line.IndexOf('=');
			if (i > 0)
				texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
		}
	}

	// An unknown key shows as itself.
	public string GetLocalizedValue(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
