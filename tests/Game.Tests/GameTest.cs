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

	// Runs frames until the world is loaded (it loads on a background thread, so this waits by the
	// clock), then the given number of frames more.
	protected World WaitLoaded(int frames = 0)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (clock.ElapsedMilliseconds < 60000 && (World.instance == null || !World.instance.isLoaded))
		{
			EngineHost.Frame();
			System.Threading.Thread.Sleep(2);
		}
		if (frames > 0)
		{
			Run("frames " + frames);
		}
		return World.instance;
	}

	// Enters a world as the menu does, on the smallest map; a seed other than 0 is written to the
	// world's folder first, so the ground is the same in every run.
	protected World EnterWorld(int worldId, int seed = 0, int frames = 0)
	{
		if (seed != 0)
		{
			Directory.CreateDirectory(SaveHelper.GetWorldPath(worldId));
			File.WriteAllText(Path.Combine(SaveHelper.GetWorldPath(worldId), "world.txt"), "seed," + seed + "\n");
		}
		GlobalData.mapSizeLevel = 0;
		GlobalData.worldID = worldId;
		GlobalData.isTutorial = false;
		GlobalData.interludeType = GlobalData.InterludeType.ToGame;
		EngineHost.LoadScene(Scenes.Interlude);
		return WaitLoaded(frames);
	}

	// Sends the wild hags away and lets no more come, so that no stray shot hits the creatures or
	// the player a test counts on.
	protected void SendHagsAway()
	{
		AnimalCreator.instance.maxCountList[(int)AnimalType.hag] = 0;
		foreach (EntityLiving hag in AnimalCreator.instance.usingEntityTable[(int)AnimalType.hag].ToArray())
		{
			hag.Recycle();
		}
		Run("frames 2");
	}

	// Makes the ground around the player's feet a flat stone field with air above, the player
	// standing at its centre.
	protected static void FlatField(World world)
	{
		Vector3 feet = world.player.pos;
		int x0 = Mathf.FloorToInt(feet.x), y0 = Mathf.FloorToInt(feet.y), z0 = Mathf.FloorToInt(feet.z);
		for (int x = x0 - 12; x <= x0 + 12; x++)
		{
			for (int z = z0 - 12; z <= z0 + 12; z++)
			{
				for (int y = y0 - 1; y <= y0 + 4; y++)
				{
					Vector3i at = new Vector3i(x, y, z) + world.centerAxis;
					world.map.SetBlockType(at.x, at.y, at.z, y == y0 - 1 ? BlockType.Stone : BlockType.Air);
				}
			}
		}
		world.player.pos = new Vector3(x0 + 0.5f, y0, z0 + 0.5f);
	}

	public void Dispose()
	{
		EngineHost.onLog -= log.Add;
		EngineHost.Reset();
		Directory.Delete(dataPath, true);
	}
}
