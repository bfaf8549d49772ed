using System;
using UnityEngine;

// Starts the game at the loading scene (or the scene named as the first argument) and runs the
// typed commands read from standard input, one a line.
public static class Program
{
	public static int Main(string[] args)
	{
		string first = args.Length > 0 ? args[0] : Scenes.Loading;
		Scenes.Register();
		Commands commands = new Commands(Console.Out);
		EngineHost.LoadScene(first);
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (!commands.Run(line))
			{
				break;
			}
		}
		return 0;
	}
}
