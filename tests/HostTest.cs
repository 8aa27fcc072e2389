using System;
using System.IO;
using UnityEngine;

/// <summary>Runs the host on fresh PlayerPrefs and gives what it prints.</summary>
public abstract class HostTest
{
	protected HostTest()
	{
		PlayerPrefs.path = Path.GetTempFileName();
	}

	protected static string Start(string scene) => Capture(() => Host.Start(scene));

	/// <summary>What the commands print; the last screen comes last.</summary>
	protected static string Run(params string[] commands) => Capture(() => Array.ForEach(commands, c => Host.Run(c)));

	protected static string Capture(Action action)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}
}
