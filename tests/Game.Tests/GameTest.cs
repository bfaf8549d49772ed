using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: a fresh save folder, the host's scene table and its typed commands; the game
// keeps static state, so the tests run one at a time.
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	protected readonly StringWriter output = new StringWriter();
	protected readonly Commands commands;
	readonly string dataPath;

	protected GameTest()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA", dataPath);
		EngineHost.Reset();
		// The save folder, as the loading scene sets it at every start.
		SaveHelper.Init();
		EngineHost.onLog += log.Add;
		Scenes.Register();
		commands = new Commands(output);
	}

	// Types the commands as a player would and returns what they printed.
	protected string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines)
		{
			commands.Run(line);
		}
		return output.ToString();
	}

	public void Dispose()
	{
		EngineHost.onLog -= log.Add;
		EngineHost.Reset();
		Directory.Delete(dataPath, true);
	}
}
