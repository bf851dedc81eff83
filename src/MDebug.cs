/*
 * Thin wrappers over Unity's Debug log: plain lines and errors pass straight through, and coloured
 * lines are wrapped in a rich-text tag, so LogRed("hi") logs <color=red>hi</color>.
 */
using UnityEngine;

/// <summary>
/// The game's log, with a colour tag per kind of line.
/// </summary>
public static class MDebug
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogBlue(string message)
	{
		logInColour("blue", message);
	}

	public static void LogLtBlue(string message)
	{
		logInColour("lightblue", message);
	}

	public static void LogRed(string message)
	{
		logInColour("red", message);
	}

	public static void LogChatreuse(string message)
	{
		logInColour("chartreuse", message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	private static void logInColour(string colour, string message)
	{
		Debug.Log("<color=" + colour + ">" + message + "</color>");
	}
}
