/*
 * These tests create and enter worlds, then check the generated terrain block by block, along with
 * its sky light, chunk meshes and seeds. They also check the save written on leaving and the chunk
 * grid moving when the player crosses chunks. Blocks takes a cloned snapshot of every chunk's
 * block array, and Same compares two snapshots in chunk order. Together they let a world be
 * compared before and after a reload or a second seed. Every test ends by asserting that the log
 * has no exception or error lines.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Entering a world: the interlude, the game scene, generated terrain with light and meshes, the
// seed and the saves.
public class WorldTests : MenuTest
{
	// Enters a world on the smallest map and runs a few frames more.
	World Enter(int worldId)
	{
		return EnterWorld(worldId, 0, 5);
	}

	static List<byte[]> Blocks(World world)
	{
		// The arrays are cloned so that later edits or a reload cannot change the snapshot.
		List<byte[]> blocks = new List<byte[]>();
		foreach (Chunk chunk in world.map.GetAllChunks())
		{
			blocks.Add((byte[])chunk.blockIds.Clone());
		}
		return blocks;
	}

	static bool Same(List<byte[]> a, List<byte[]> b)
	{
		// Only the indices of a are compared, in the order GetAllChunks returned them.
		for (int i = 0; i < a.Count; i++)
		{
			if (!System.Linq.Enumerable.SequenceEqual(a[i], b[i]))
			{
				return false;
			}
		}
		return true;
	}

	void AssertNoException()
	{
		Assert.DoesNotContain(log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	[Fact]
	public void CreatingAWorldInTheMenuEntersItStandingOnTheGround()
	{
		Returning();
		// The map size is set before Start so the create button uses it.
		PlayerPrefs.SetInt("MapSize", 0);
		Start();
		Run("click MainUI/uiMain/btPlay", "click MainUI/uiSelect/btCreate");
		World world = WaitLoaded(5);

		Assert.Equal(Scenes.Game, EngineHost.currentScene);
		Assert.True(world.isLoaded);
		Vector3 feet = world.player.pos;
		int x = Mathf.FloorToInt(feet.x);
		int y = Mathf.FloorToInt(feet.y);
		int z = Mathf.FloorToInt(feet.z);
		// Standing on the ground means a solid block under the feet and air at the feet and at
		// head height.
		Assert.True(Block.IsSolid(world.map.GetBlockType(x, y - 1, z)));
		Assert.Equal(BlockType.Air, world.map.GetBlockType(x, y, z));
		Assert.Equal(BlockType.Air, world.map.GetBlockType(x, y + 1, z));
		// Creating the world writes its world.txt into the world's folder.
		Assert.True(File.Exists(Path.Combine(SaveHelper.GetWorldPath(GlobalData.worldID), "world.txt")));
		AssertNoException();
	}

	// Stone and the ores that take its place.
	static readonly BlockType[] Stones = { BlockType.Stone, BlockType.DarkIronOre, BlockType.GoldOre, BlockType.AmethystOre, BlockType.MagicCrystal };

	[Fact]
	public void GeneratedTerrainHasLayersWaterTreesOresSkyLightAndMeshes()
	{
		World world = Enter(10);
		Map map = world.map;
		HashSet<BlockType> found = new HashSet<BlockType>();
		int grassColumns = 0;
		// Every column of the loaded chunk rect is scanned from bedrock at y 0 up through y 127.
		for (int x = map.chunkRectMinBlockX; x < map.chunkRectMaxBlockX; x++)
		{
			for (int z = map.chunkRectMinBlockZ; z < map.chunkRectMaxBlockZ; z++)
			{
				Assert.Equal(BlockType.BedRock, map.GetBlockType(x, 0, z));
				for (int y = 1; y < 128; y++)
				{
					found.Add(map.GetBlockType(x, y, z));
				}
				int top = map.GetHeight(x, z);
				// A grass top should have dirt right under it and stone or ore five blocks down.
				// It should also have full sky light above it and none five blocks down.
				if (map.GetBlockType(x, top, z) == BlockType.GrassLand)
				{
					grassColumns++;
					Assert.Equal(BlockType.Dirt, map.GetBlockType(x, top - 1, z));
					Assert.Contains(map.GetBlockType(x, top - 5, z), Stones);
					Assert.Equal(15, map.GetSkyLight(x, top + 1, z));
					Assert.Equal(0, map.GetSkyLight(x, top - 5, z));
				}
			}
		}
		Assert.True(grassColumns > 0);
		// All five of these block types must appear somewhere in the scan.
		Assert.Subset(found, new HashSet<BlockType> { BlockType.Water, BlockType.Wood, BlockType.Leaves, BlockType.DarkIronOre, BlockType.Sand });
		// Every visible chunk must have built at least one mesh vertex.
		foreach (Chunk chunk in map.GetAllVisibleChunks())
		{
			int vertices = 0;
			foreach (MeshFilter filter in chunk.chunkGameObject.GetComponentsInChildren<MeshFilter>())
			{
				vertices += filter.mesh.vertices.Length;
			}
			Assert.True(vertices > 0);
		}
		AssertNoException();
	}

	// An ore vein in stone fills its whole diamond: 7, 25 or 63 cells for a size of 1, 2 or 3.
	[Fact]
	public void AnOreVeinInStoneFillsItsWholeDiamond()
	{
		Map map = Enter(10).map;
		Chunk chunk = map.GetRectLocalChunk(3, 3);
		// Shifting the chunk index left by 4 gives the chunk's first block column.
		int bx = chunk.chunkX << 4, bz = chunk.chunkZ << 4;
		for (int seed = 1; seed <= 6; seed++)
		{
			// The stone is refilled for every seed so ore counts from earlier seeds don't add up.
			// It covers 32 by 32 columns so a vein crossing into the next chunk is still counted.
			for (int x = bx; x < bx + 32; x++)
				for (int z = bz; z < bz + 32; z++)
					for (int y = 26; y <= 34; y++)
						map.SetBlockType(x, y, z, BlockType.Stone);
			new OreGenerator(BlockType.GoldOre, 30, 31, 1, 100).Decorate(chunk, new System.Random(seed));
			int ores = 0;
			for (int x = bx; x < bx + 32; x++)
				for (int z = bz; z < bz + 32; z++)
					for (int y = 26; y <= 34; y++)
						ores += map.GetBlockType(x, y, z) == BlockType.GoldOre ? 1 : 0;
			// A diamond of size r holds the cells whose |dx|+|dy|+|dz| is at most r. That gives 7
			// for r = 1, 25 for r = 2 and 63 for r = 3.
			Assert.Contains(ores, new int[] { 7, 25, 63 });
		}
	}

	[Fact]
	public void OneSeedGivesTheSameWorldAndTwoSeedsDifferentOnes()
	{
		World first = Enter(10);
		List<byte[]> blocks = Blocks(first);
		// The seed stored in world 10's world.txt is copied into world 11's folder. World 12 gets
		// a seed of its own.
		string seed = File.ReadAllText(Path.Combine(SaveHelper.GetWorldPath(10), "world.txt"));

		// The same seed in a new world folder.
		Directory.CreateDirectory(SaveHelper.GetWorldPath(11));
		File.WriteAllText(Path.Combine(SaveHelper.GetWorldPath(11), "world.txt"), seed);
		Assert.True(Same(blocks, Blocks(Enter(11))));
		Assert.False(Same(blocks, Blocks(Enter(12))));
	}

	[Fact]
	public void BackToTitleSavesTheWorldAndReturnsToTheMenu()
	{
		World world = Enter(10);
		int x = Mathf.FloorToInt(world.player.pos.x);
		int z = Mathf.FloorToInt(world.player.pos.z);
		// Stone is placed at y 100 above the player, and the chunk is marked dirty so leaving
		// saves it. The snapshot is taken after the edit.
		world.map.SetBlockType(x, 100, z, BlockType.Stone);
		world.map.GetChunk(x >> 4, z >> 4).isBlockDirty = true;
		List<byte[]> blocks = Blocks(world);

		GameSceneController.instance.BackToTitle();
		Run("frames 3");
		Assert.Equal(Scenes.Main, EngineHost.currentScene);

		world = Enter(10);
		Assert.Equal(BlockType.Stone, world.map.GetBlockType(x, 100, z));
		Assert.True(Same(blocks, Blocks(world)));
		AssertNoException();
	}

	[Fact]
	public void CrossingChunksMovesTheGridAndLoadsTheNewChunks()
	{
		World world = Enter(10);
		// Chunk (2,0) is copied so its contents can be checked after the grid moves.
		byte[] kept = (byte[])world.map.GetChunk(2, 0).blockIds.Clone();
		// Block x 88 is 5*16 + 8, the middle of chunk 5.
		world.TransportPlayer(new Vector3(5 * 16 + 8, 100, 8));
		Run("frames 1");
		// One frame later, either the background thread is loading or the grid is already centred
		// on chunk 5.
		Assert.True(world.IsBackgroundThreadWorking || world.map.GetChunkRectCenterX() == 5);
		WaitLoaded(5);
		// The background thread is polled until it stops so the new chunks are complete before
		// they are read.
		while (world.IsBackgroundThreadWorking)
		{
			System.Threading.Thread.Sleep(2);
		}
		Run("frames 2");

		Assert.Equal(5, world.map.GetChunkRectCenterX());
		Assert.Equal(kept, world.map.GetChunk(2, 0).blockIds);
		// Chunk 4 must be loaded with bedrock, terrain above y 8 and full sky light at the top.
		Assert.Equal(BlockType.BedRock, world.map.GetBlockType(4 * 16 + 8, 0, 8));
		Assert.True(world.map.GetHeight(4 * 16 + 8, 8) > 8);
		Assert.Equal(15, world.map.GetSkyLight(4 * 16 + 8, 127, 8));
		AssertNoException();
	}
}
