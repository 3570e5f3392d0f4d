using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The program's start: does the engine's part. Starts on the scene named by the first argument and
/// runs the commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = null, scene = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else scene = args[i];
		}
		if (scene == null)
		{
			Console.Error.WriteLine("usage: Example SCENE [--prefs FILE] < commands");
			return 2;
		}
		if (prefs != null && File.Exists(prefs)) Host.LoadPrefs(File.ReadAllLines(prefs));
		Host.Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string error = Host.Execute(line);
			if (error != null) Console.WriteLine(error);
		}
		if (prefs != null) File.WriteAllLines(prefs, Host.SavePrefs());
		return Engine.errors.Count == 0 ? 0 : 1;
	}
}
