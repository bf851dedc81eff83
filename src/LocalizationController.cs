using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's strings, from a JSON file; a key with no string reads as itself.
/// </summary>
public class LocalizationController : SingletonMono<LocalizationController>
{
	public TextAsset stringsFile;

	private JSONNode strings;

	void Awake()
	{
		strings = JSONNode.Parse(stringsFile.text);
	}

	public static string stringForKey(string key)
	{
		string value = instance.strings[key];
		return value ?? key;
	}
}
