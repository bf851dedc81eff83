using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Runs command scripts: each non-blank line is a command word and its arguments, handed to the
/// function registered under that word.
/// </summary>
public class CommandDispatch
{
	public static CommandDispatch dispatcher = new CommandDispatch();

	private Dictionary<string, Action<Command>> functions = new Dictionary<string, Action<Command>>();

	public void registerFunction(string commandName, Action<Command> function)
	{
		functions[commandName] = function;
	}

	public void runScript(string script)
	{
		foreach (string line in script.Split('\n'))
		{
			if (string.IsNullOrWhiteSpace(line))
			{
				continue;
			}
			Command command = new Command(line);
			Action<Command> function;
			if (functions.TryGetValue(command.name, out function))
			{
				function(command);
			}
			else
			{
				MDebug.LogError("[CommandDispatch] No function registered for '" + command.name + "'");
			}
		}
	}
}

public class Command
{
	private string[] words;

	public Command(string line)
	{
		words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
	}

	public string name => words[0];

	/// <summary>
	/// The words from start on; word 0 is the command.
	/// </summary>
	public string[] slicedArgList(int start)
	{
		return words.Skip(start).ToArray();
	}
}
