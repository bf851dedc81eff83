/*
 * Parses the environment JSON once in Awake and answers key reads through the shared instance. The
 * marketplace falls back to none when its key is missing or matches no enum member, so only a
 * steam value counts as the PC version.
 */
using System;
using SimpleJSON;
using UnityEngine;

public enum EnvironmentMarketplace
{
	none,
	steam,
}

/// <summary>
/// The build's settings, from a JSON file.
/// </summary>
public class EnvironmentController : SingletonMono<EnvironmentController>
{
	public TextAsset environmentFile;

	private JSONNode environment;

	void Awake()
	{
		environment = JSONNode.Parse(environmentFile.text);
	}

	public static bool boolForKey(string key)
	{
		return instance.environment[key].AsBool;
	}

	public static string stringForKey(string key)
	{
		return instance.environment[key];
	}

	public static EnvironmentMarketplace marketplace()
	{
		EnvironmentMarketplace marketplace;
		return Enum.TryParse(stringForKey("marketplace"), out marketplace) ? marketplace : EnvironmentMarketplace.none;
	}

	public static bool isPCversion()
	{
		return marketplace() == EnvironmentMarketplace.steam;
	}
}
