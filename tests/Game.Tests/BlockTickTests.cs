using UnityEngine;
using Xunit;

// Block ticks and support rules in a world entered through the interlude as the game scene
// builds it; each test works in a stone-walled room carved below the ground at (X, Y, Z).
public class BlockTickTests : GameTest
{
	const int X = 8, Y = 20, Z = 8;
	World world;
	Map map;

	void Enter()
	{
		world = EnterWorld(10);
		map = world.map;
		Assert.True(world.isLoaded);
	}

	// A room of air, 9 wide and h high, with stone walls, floor (y - 1) and roof.
	void Room(int x, int y, int z, int h)
	{
		for (int i = -5; i <= 5; i++)
			for (int j = -2; j <= h; j++)
				for (int k = -5; k <= 5; k++)
				{
					bool inside = i > -5 && i < 5 && k > -5 && k < 5 && j >= 0 && j < h;
					Set(x + i, y + j, z + k, inside ? BlockType.Air : BlockType.Stone, 0);
				}
	}

	void Set(int x, int y, int z, BlockType type, int metaData)
	{
		map.SetBlockType(x, y, z, type);
		map.SetBlockMetaData(x, y, z, metaData);
		map.MarkBlockUpdate(x, y, z);
	}

	void Add(int x, int y, int z, BlockType type)
	{
		Set(x, y, z, type, 0);
		map.GetBlock(x, y, z).OnBlockAdd(world, x, y, z);
	}

	string Snapshot()
	{
		string s = "";
		for (int i = -4; i <= 4; i++)
			for (int j = -1; j <= 1; j++)
				for (int k = -4; k <= 4; k++)
					s += map.GetBlockType(X + i, Y + j, Z + k) + ":" + map.GetBlockMetaData(X + i, Y + j, Z + k) + " ";
		return s;
	}

	[Fact]
	public void WaterSetBesideAHoleSpreadsFallsAndSettles()
	{
		Enter();
		Room(X, Y, Z, 3);
		Set(X + 1, Y - 1, Z, BlockType.Air, 0);
		Add(X, Y, Z, BlockType.WaterStill);

		Run("frames 120");
		Assert.Equal(BlockType.WaterFlow, map.GetBlockType(X + 1, Y - 1, Z));
		Assert.Equal(BlockType.WaterFlow, map.GetBlockType(X - 4, Y, Z));
		Assert.Equal(1, map.GetBlockMetaData(X - 4, Y, Z));
		Assert.Equal(BlockType.Air, map.GetBlockType(X - 4, Y, Z + 1));
		string settled = Snapshot();
		Run("frames 60");
		Assert.Equal(settled, Snapshot());
	}

	[Fact]
	public void WaterPouredOnLavaTurnsItToStone()
	{
		Enter();
		Room(X, Y, Z, 3);
		Add(X, Y - 1, Z, BlockType.LavaStill);
		Add(X, Y, Z, BlockType.WaterStill);

		Run("frames 30");
		Assert.Equal(BlockType.Stone, map.GetBlockType(X, Y - 1, Z));
	}

	[Fact]
	public void SaplingOnGrassGrowsIntoATreeUnderRandomTicks()
	{
		Enter();
		// A column whose biome grows trees, in the chunk the player stands in.
		int x = X, z = Z;
		while (z < 40 && Biome.biomeList[map.GetBiomeAt(x, z)].GetTreeGenerator() == null)
		{
			x = x == 12 ? 4 : x + 1;
			z = x == 4 ? z + 1 : z;
		}
		Room(x, Y, z, 16);
		Set(x, Y - 1, z, BlockType.GrassLand, 0);
		Set(x, Y, z, BlockType.Sapling, 0);

		for (int i = 0; i < 100 && map.GetBlockType(x, Y, z) == BlockType.Sapling; i++)
		{
			Run("frames 30");
		}
		Assert.Equal(BlockType.Wood, map.GetBlockType(x, Y, z));
		Assert.Equal(BlockType.Wood, map.GetBlockType(x, Y + 3, z));
		int leaves = 0;
		for (int j = Y + 3; j < Y + 16; j++)
			for (int i = -4; i <= 4; i++)
				for (int k = -4; k <= 4; k++)
					leaves += map.GetBlockType(x + i, j, z + k) == BlockType.Leaves ? 1 : 0;
		Assert.True(leaves > 4);
	}

	[Fact]
	public void WheatGrowsToItsLastStageAndStops()
	{
		Enter();
		Room(X, Y, Z, 3);
		Set(X, Y - 1, Z, BlockType.FarmLand, 0);
		Set(X, Y, Z, BlockType.Wheat, 0);
		Chunk chunk = map.GetChunk(X >> 4, Z >> 4);

		// As Map.RandomUpdateTick does each time it picks this chunk.
		for (int i = 0; i < 20000 && map.GetBlockMetaData(X, Y, Z) < BlockWheat.MAX_META_DATA; i++)
		{
			chunk.RandomUpdateTick(world);
		}
		Assert.Equal(BlockWheat.MAX_META_DATA, map.GetBlockMetaData(X, Y, Z));
		for (int i = 0; i < 2000; i++)
		{
			chunk.RandomUpdateTick(world);
		}
		Assert.Equal(BlockWheat.MAX_META_DATA, map.GetBlockMetaData(X, Y, Z));
		Assert.Equal(Item.ripeWheat.id, Block.wheat.GetExtraDropItem(BlockWheat.MAX_META_DATA));
	}

	[Fact]
	public void TorchLightsADarkCellAndItsNeighboursAndRemovingItDarkensThem()
	{
		Enter();
		Room(X, Y, Z, 3);
		Assert.Equal(0, map.GetBlockLight(X, Y, Z));
		Assert.Equal(0, map.GetBlockLight(X + 1, Y, Z));

		// Placed standing on the floor, lit as a placed light block is.
		Set(X, Y, Z, BlockType.Torch, 5);
		world.lightProcessor.RecalculateBlockLightAround(X, Y, Z, 15);
		Assert.Equal(15, map.GetBlockLight(X, Y, Z));
		Assert.Equal(14, map.GetBlockLight(X + 1, Y, Z));
		Assert.Equal(14, map.GetBlockLight(X, Y + 1, Z));
		Assert.Equal(12, map.GetBlockLight(X + 2, Y + 1, Z));

		world.blockRemover.RemoveBlockAt(X, Y, Z, false);
		Assert.Equal(BlockType.Air, map.GetBlockType(X, Y, Z));
		Assert.Equal(0, map.GetBlockLight(X, Y, Z));
		Assert.Equal(0, map.GetBlockLight(X + 1, Y, Z));
		Assert.Equal(0, map.GetBlockLight(X + 2, Y + 1, Z));
	}

	[Fact]
	public void AttachedBlocksPopOffOnlyWhenTheirSupportIsDug()
	{
		Enter();
		Room(X, Y, Z, 3);
		// A torch on the wall to its right (+x), standing over the floor.
		Set(X + 3, Y, Z, BlockType.Stone, 0);
		Set(X + 2, Y, Z, BlockType.Torch, 3);
		Set(X - 2, Y, Z, BlockType.Snow, 0);
		Set(X - 2, Y, Z + 2, BlockType.Wheat, 2);
		Set(X, Y, Z + 2, BlockType.Sapling, 0);
		Set(X, Y, Z - 1, BlockType.Stone, 0);
		Set(X, Y, Z - 2, BlockType.Ladder, 2);

		world.blockRemover.RemoveBlockAt(X + 2, Y - 1, Z);
		Assert.Equal(BlockType.Torch, map.GetBlockType(X + 2, Y, Z));
		world.blockRemover.RemoveBlockAt(X + 3, Y, Z);
		Assert.Equal(BlockType.Air, map.GetBlockType(X + 2, Y, Z));

		foreach (Vector3i p in new Vector3i[] { new Vector3i(X - 2, Y, Z), new Vector3i(X - 2, Y, Z + 2), new Vector3i(X, Y, Z + 2) })
		{
			world.blockRemover.RemoveBlockAt(p.x, p.y - 1, p.z);
			Assert.Equal(BlockType.Air, map.GetBlockType(p.x, p.y, p.z));
		}
		// A ladder on the wall in front of it (+z) stays when the floor under it goes.
		world.blockRemover.RemoveBlockAt(X, Y - 1, Z - 2);
		Assert.Equal(BlockType.Ladder, map.GetBlockType(X, Y, Z - 2));
	}

	[Fact]
	public void FlowingWaterAndLavaPushAwayFromTheirStrongerNeighbourOnly()
	{
		Enter();
		Room(X, Y, Z, 3);
		Set(X - 1, Y, Z, BlockType.WaterFlow, 4);
		Set(X, Y, Z, BlockType.WaterFlow, 3);
		// Only water neighbours count: not the air beside it nor a torch's metadata.
		Set(X, Y, Z + 1, BlockType.Torch, 5);
		Assert.Equal(new Vector3(1, 0, 0), Block.waterFlow.GetFlowDirection(map, X, Y, Z));

		Set(X + 2, Y, Z - 1, BlockType.LavaStill, 5);
		Set(X + 2, Y, Z, BlockType.LavaFlow, 4);
		Assert.Equal(new Vector3(0, 0, 1), Block.lavaFlow.GetFlowDirection(map, X + 2, Y, Z));
	}

	[Fact]
	public void StillLavaOverAirFallsAndDoesNotSpreadSideways()
	{
		Enter();
		Room(X, Y, Z, 3);
		Add(X, Y + 1, Z, BlockType.LavaStill);

		Run("frames 60");
		Assert.Equal(BlockType.LavaFlow, map.GetBlockType(X, Y, Z));
		Assert.Equal(BlockType.LavaFlow, map.GetBlockType(X + 1, Y, Z));
		Assert.Equal(BlockType.Air, map.GetBlockType(X + 1, Y + 1, Z));
	}
}
