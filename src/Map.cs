/*
 * Holds a window of chunkRectWidthX by chunkRectWidthZ chunks, each 16 by 16 blocks and maxHeight
 * tall, in a flat array indexed localX * chunkRectWidthZ + localZ. A world block coordinate
 * becomes a chunk by shifting right 4 and a spot inside it by masking with 15. The min and max
 * fields hold the window in chunk and block units and move with InitializeGridChunks or
 * ResetMapCenter. Per-frame passes mesh, tick, randomly tick and spawn monsters over the array,
 * and the boss-stage lists pick inner squares.
 */
using System.Collections.Generic;

public class Map
{
	/// <summary>
	/// Slots are empty until InitializeGridChunks or SetChunk fills them, and the tick and mesh
	/// passes read every slot without a null check.
	/// </summary>
	Chunk[] loadedChunks;

	public Queue<Chunk> chunksNeedToMesh=new Queue<Chunk>();

	public int chunkRectMinX=0;
	public int chunkRectMinZ=0;
	public int chunkRectMaxX=0;
	public int chunkRectMaxZ=0;
	public int chunkRectMinBlockX=0;
	public int chunkRectMinBlockZ=0;
	public int chunkRectMaxBlockX=0;
	public int chunkRectMaxBlockZ=0;

	public int chunkRectWidthX=16;
	public int chunkRectWidthZ=16;
	public int chunkBlockCountX=16;
	public int chunkBlockCountZ=16;
	public int maxHeight=128;

	/// <summary>
	/// Filled anew by GetAllVisibleChunksInBossStage and used by SpawnMonster while in the boss
	/// stage.
	/// </summary>
	List<Chunk> saveChunksInBossStage=new List<Chunk>();

	public Map (int widthX,int widthZ)
	{
		chunkRectWidthX=widthX;
		chunkRectWidthZ=widthZ;

		// Until a grid is initialized the window starts at chunk 0,0. Block bounds are chunk
		// bounds times 16, so width 16 gives blocks 0 to 256.
		loadedChunks=new Chunk[chunkRectWidthX*chunkRectWidthZ];
		chunkRectMaxX=chunkRectWidthX;
		chunkRectMaxZ=chunkRectWidthZ;
		chunkRectMaxBlockX=chunkRectMaxX<<4;
		chunkRectMaxBlockZ=chunkRectMaxZ<<4;
	}

	public void GenMesh (World world)
	{
		for (int i=0; i<loadedChunks.Length; i++)
		{
			if (loadedChunks [i].markedUpdate == true)
			{
				Chunk chunk=loadedChunks [i];
				chunk.markedUpdate=false;
				// The flag is cleared first. A chunk is rebuilt here unless it is already marked
				// needGenMesh while the background thread works; a rebuild sets needGenMesh,
				// meshes the chunk, rebuilds its object and moves it to newPos.
				if (!chunk.needGenMesh || !world.IsBackgroundThreadWorking)
				{
					chunk.needGenMesh=true;
					world.meshGenerator.GenMesh (chunk);
					chunk.chunkGameObject.CreateFromChunk (chunk);
					chunk.chunkGameObject.transform.position=chunk.chunkGameObject.newPos;
				}
			}
		}
	}

	public List<Chunk> GetAllChunks ()
	{
		List<Chunk> returnList=new List<Chunk> ();
		for (int x=0; x<chunkRectWidthX; x++)
		{
			for (int z=0; z<chunkRectWidthZ; z++)
			{
				returnList.Add (GetRectLocalChunk (x, z));
			}
		}
		return returnList;
	}

	public List<Chunk> GetAllChunksInBossStage ()
	{
		// Width 16 with mapSizeLevel 2 gives a buffer of 4 and local indices 4 to 11, an 8 by 8
		// square of 64 chunks.
		int bufferRange=GlobalData.mapSizeLevel * 2;

		List<Chunk> returnList=new List<Chunk> ();

		for (int x=(bufferRange); x<(chunkRectWidthX - bufferRange); x++)
		{
			for (int z=(bufferRange); z<(chunkRectWidthZ - bufferRange); z++)
			{
				returnList.Add (GetRectLocalChunk (x, z));
			}
		}

		return returnList;
	}

	public List<Chunk> GetAllUnusedChunksInBossStage ()
	{
		// Uses a buffer of mapSizeLevel * 4 and collects two corner squares only: low X with low
		// Z, and high X with high Z. Width 16 at level 2 gives 0..7 by 0..7 and 8..15 by 8..15.
		int bufferRange=GlobalData.mapSizeLevel * 4;

		List<Chunk> returnList=new List<Chunk> ();

		for (int x=0; x<bufferRange; x++)
			for (int z=0; z<bufferRange; z++)
				returnList.Add (GetRectLocalChunk (x, z));

		for (int x=(chunkRectWidthX - bufferRange); x<(chunkRectWidthX); x++)
			for (int z=(chunkRectWidthZ - bufferRange); z<(chunkRectWidthZ); z++)
				returnList.Add (GetRectLocalChunk (x, z));

		return returnList;
	}
	
	public List<Chunk> GetAllVisibleChunks ()
	{
		List<Chunk> returnList=new List<Chunk> ();
		// Drops the one-chunk border ring: width 16 gives 14 by 14 = 196 chunks.
		for (int x=1; x<chunkRectWidthX-1; x++)
		{
			for (int z=1; z<chunkRectWidthZ-1; z++)
			{
				returnList.Add (GetRectLocalChunk (x, z));
			}
		}
		return returnList;
	}

	public List<Chunk> GetAllVisibleChunksInBossStage ()
	{
		int bufferRange=GlobalData.mapSizeLevel * 2;

		List<Chunk> returnList=new List<Chunk> ();
		// Trims one more chunk per side than GetAllChunksInBossStage: buffer 4 on width 16 gives 5
		// to 10.
		for (int x=(bufferRange + 1); x<(chunkRectWidthX - bufferRange - 1); x++)
		{
			for (int z=(bufferRange + 1); z<(chunkRectWidthZ - bufferRange - 1); z++)
			{
				returnList.Add (GetRectLocalChunk (x, z));
			}
		}

		// Trims two chunks per side, giving 6 to 9 on the same numbers, and replaces the list
		// SpawnMonster reads in the boss stage.
		saveChunksInBossStage.Clear ();
		for (int x=(bufferRange + 2); x<(chunkRectWidthX - bufferRange - 2); x++)
		{
			for (int z=(bufferRange + 2); z<(chunkRectWidthZ - bufferRange - 2); z++)
			{
				saveChunksInBossStage.Add (GetRectLocalChunk (x, z));
			}
		}

		return returnList;
	}

	public int GetBiomeAt (int x, int z)
	{
		// The arithmetic shift floors negatives too: x = 37 gives chunk 2, offset 5, and x = -1
		// gives chunk -1, offset 15.
		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 0x0F;
		int inChunkZ=z & 0x0F;

		// No IsBlockExist check here, nor in GetBlockLight, GetBlockLightValue, GetBlockMetaData
		// or GetSkyLight, so callers must pass coordinates inside the window.
		return GetChunk (chunkX, chunkZ).GetBiomeAt (inChunkX, inChunkZ);
	}

	public Block GetBlock (int x, int y, int z)
	{
		if (!IsBlockExist (x, y, z))
		{
			return null;
		}

		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 0x0F;
		int inChunkY=y;
		int inChunkZ=z & 0x0F;

		return GetChunk (chunkX, chunkZ).GetBlock (inChunkX, inChunkY, inChunkZ);
	}

	public byte GetBlockLight (int x, int y, int z)
	{
		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 0x0F;
		int inChunkY=y;
		int inChunkZ=z & 0x0F;

		return GetChunk (chunkX, chunkZ).GetBlockLight (inChunkX, inChunkY, inChunkZ);
	}

	public byte GetBlockLightValue (int x, int y, int z)
	{
		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 0x0F;
		int inChunkY=y;
		int inChunkZ=z & 0x0F;

		return GetChunk (chunkX, chunkZ).GetLightValue (inChunkX, inChunkY, inChunkZ);
	}

	public int GetBlockMetaData (int x, int y, int z)
	{
		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 0x0F;
		int inChunkY=y;
		int inChunkZ=z & 0x0F;

		return GetChunk (chunkX, chunkZ).GetBlockMetaData (inChunkX, inChunkY, inChunkZ);
	}

	public BlockType GetBlockType (int x, int y, int z)
	{
		if (!IsBlockExist (x, y, z))
		{
			// Outside the grid or the height limit there is no block to look up: it reads as air.
			UnityEngine.Debug.LogWarning (x + "," + y + "," + z);
			return BlockType.Air;
		}

		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 15;
		int inChunkY=y;
		int inChunkZ=z & 15;

		return GetChunk (chunkX, chunkZ).GetBlockType (inChunkX, inChunkY, inChunkZ);
	}

	public Chunk GetChunk (int chunkX, int chunkZ)
	{
		// The index is relative to the window minimum: with min 10,20 and width Z 16, chunk 12,25
		// sits at 2 * 16 + 5 = 37.
		return loadedChunks [(chunkX - chunkRectMinX) * chunkRectWidthZ + chunkZ - chunkRectMinZ];
	}

	public int GetChunkRectCenterX ()
	{
		// Integer division: a window of 92 to 108 gives 100.
		return (chunkRectMaxX + chunkRectMinX) / 2;
	}

	public int GetChunkRectCenterZ ()
	{
		return (chunkRectMaxZ + chunkRectMinZ) / 2;
	}

	public int GetHeight (int worldX, int worldZ)
	{
		// Only x and z are checked, by passing y = 1. A result of -1 means outside the window.
		if (!IsBlockExist (worldX, 1, worldZ))
		{
			return -1;
		}
	
		int chunkX=worldX >> 4;
		int chunkZ=worldZ >> 4;
		int inChunkX=worldX & 0x0F;
		int inChunkZ=worldZ & 0x0F;

		return GetChunk (chunkX, chunkZ).GetHeight (inChunkX, inChunkZ);
	}

	public int GetPrecipitationHeight (int worldX, int worldZ)
	{
		if (!IsBlockExist (worldX, 1, worldZ))
		{
			return -1;
		}

		int chunkX=worldX >> 4;
		int chunkZ=worldZ >> 4;
		int inChunkX=worldX & 0x0F;
		int inChunkZ=worldZ & 0x0F;

		return GetChunk (chunkX, chunkZ).GetPrecipitationHeight (inChunkX, inChunkZ);
	}

	public int GetPrecipitationHeightInBossStage (int worldX, int worldZ)
	{
		if (!IsBlockExist (worldX, 1, worldZ))
		{
			return -1;
		}

		int chunkX=worldX >> 4;
		int chunkZ=worldZ >> 4;
		int inChunkX=worldX & 0x0F;
		int inChunkZ=worldZ & 0x0F;

		return GetChunk (chunkX, chunkZ).GetPrecipitationHeightInBossStage (inChunkX, inChunkZ);
	}

	public Chunk GetRectLocalChunk (int localX, int localZ)
	{
		return loadedChunks [localX * chunkRectWidthZ + localZ];
	}

	public byte GetSkyLight (int x, int y, int z)
	{
		int chunkX=x >> 4;
		int chunkZ=z >> 4;
		int inChunkX=x & 0x0F;
		int inChunkY=y;
		int inChunkZ=z & 0x0F;

		return GetChunk (chunkX, chunkZ).GetSkyLight (inChunkX, inChunkY, inChunkZ);
	}

	public void InitializeGridChunks (int playerChunkX, int playerChunkZ)
	{
		// Centres the window on the player: width 16 and player chunk 100 give min 92 and max 108,
		// putting the player at local index 8.
		chunkRectMinX=playerChunkX - (chunkRectWidthX >> 1);
		chunkRectMaxX=chunkRectMinX + chunkRectWidthX;

		chunkRectMinZ=playerChunkZ - (chunkRectWidthZ >> 1);
		chunkRectMaxZ=chunkRectMinZ + chunkRectWidthZ;

		chunkRectMinBlockX=chunkRectMinX << 4;
		chunkRectMaxBlockX=chunkRectMaxX << 4;

		chunkRectMinBlockZ=chunkRectMinZ << 4;
		chunkRectMaxBlockZ=chunkRectMaxZ << 4;

		for (int i=0; i<chunkRectWidthX; i++)
		{
			for (int j=0; j<chunkRectWidthZ; j++)
			{
				// Every slot gets a new Chunk with its world coordinates, replacing what was
				// there.
				loadedChunks [i * chunkRectWidthZ + j]=new Chunk (i + chunkRectMinX, j + chunkRectMinZ);
			}
		}
	}

	public bool IsAirBlock (int x, int y, int z)
	{
		// Outside the window this is false, while GetBlockType reads outside as Air.
		if (!IsBlockExist (x, y, z))
		{
			return false;
		}
		else
		{
			return (GetBlockType (x, y, z) == BlockType.Air);
		}
	}

	public bool IsBlockExist (int x, int y, int z)
	{
		return (y >= 0 && y < maxHeight && x >= chunkRectMinBlockX && x < chunkRectMaxBlockX && z >= chunkRectMinBlockZ && z < chunkRectMaxBlockZ);
	}

	public bool IsChunkExist (int chunkX, int chunkZ)
	{
		return (chunkX >= chunkRectMinX && chunkX < chunkRectMaxX && chunkZ >= chunkRectMinZ && chunkZ < chunkRectMaxZ);
	}

	public void MarkBlockLightDirt (int x, int y, int z)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;

			GetChunk (chunkX, chunkZ).isLightDirt=true;
		}
	}

	public void MarkBlockUpdate (int x, int y, int z)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;

			GetChunk (chunkX, chunkZ).markedUpdate=true;
		}
	}

	public void RandomUpdateTick (World world)
	{		
		for (int i=0; i<loadedChunks.Length; i++)
		{
			// Each chunk has a 1 in 50 chance of a random tick per call.
			if (world.worldRandom.Next(50)==0)
			{
				loadedChunks [i].RandomUpdateTick(world);
			}
		}
	}

	public void ResetMapCenter (int chunkX, int chunkZ)
	{
		chunkRectMinX=chunkX - (chunkRectWidthX >> 1);
		chunkRectMaxX=chunkRectMinX + chunkRectWidthX;

		chunkRectMinZ=chunkZ - (chunkRectWidthZ >> 1);
		chunkRectMaxZ=chunkRectMinZ + chunkRectWidthZ;

		chunkRectMinBlockX=chunkRectMinX << 4;
		chunkRectMaxBlockX=chunkRectMaxX << 4;

		chunkRectMinBlockZ=chunkRectMinZ << 4;
		chunkRectMaxBlockZ=chunkRectMaxZ << 4;

		// Unlike InitializeGridChunks, the existing Chunk objects are kept and only their
		// coordinates are rewritten. Their block data is left as it was.
		for (int i=0; i<chunkRectWidthX; i++)
		{
			for (int j=0; j<chunkRectWidthZ; j++)
			{
				loadedChunks [i * chunkRectWidthZ + j].chunkX=chunkRectMinX + i;
				loadedChunks [i * chunkRectWidthZ + j].chunkZ=chunkRectMinZ + j;
			}
		}
	}

	public void SaveDirtChunks ()
	{
		for (int i=0; i<loadedChunks.Length; i++)
		{
			if (loadedChunks [i].isBlockDirty == true)
			{
				// Only chunks flagged isBlockDirty are written.
				MonoInstance<ChunkProvider>.instance.SaveChunk (loadedChunks [i], false);
			}
		}
	}

	public void SetBlockAfterDigging (int x, int y, int z, BlockFromDirection direction)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;
			int inChunkX=x & 0x0F;
			int inChunkY=y;
			int inChunkZ=z & 0x0F;

			// The block decides from the dig direction and its metadata what it becomes. Air
			// removes it through the world's block remover. Water or lava sets the still type and
			// runs the new block's OnBlockAdd. Any other result leaves the block unchanged.
			DiggingConvertType convertType=GetChunk (chunkX, chunkZ).GetBlock (inChunkX, inChunkY, inChunkZ).ConvertAfterDiggingAround (direction, GetChunk (chunkX, chunkZ).GetBlockMetaData (inChunkX, inChunkY, inChunkZ));
			switch (convertType)
			{
			case DiggingConvertType.Air:
				MonoInstance<World>.instance.blockRemover.RemoveBlockAt (x, y, z);
				break;
			case DiggingConvertType.WaterStill:
				GetChunk (chunkX, chunkZ).SetBlockType (inChunkX, inChunkY, inChunkZ, BlockType.WaterStill);
				GetChunk (chunkX, chunkZ).GetBlock (inChunkX, inChunkY, inChunkZ).OnBlockAdd (MonoInstance<World>.instance, x, y, z);
				break;
			case DiggingConvertType.LavaStill:
				GetChunk (chunkX, chunkZ).SetBlockType (inChunkX, inChunkY, inChunkZ, BlockType.LavaStill);
				GetChunk (chunkX, chunkZ).GetBlock (inChunkX, inChunkY, inChunkZ).OnBlockAdd (MonoInstance<World>.instance, x, y, z);
				break;
			default:
				break;
			}
		}
	}

	public void SetBlockLight (int x, int y, int z, byte light)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;
			int inChunkX=x & 0x0F;
			int inChunkY=y;
			int inChunkZ=z & 0x0F;
			GetChunk (chunkX, chunkZ).SetBlockLight (inChunkX, inChunkY, inChunkZ, light);
		}
	}

	public void SetBlockMetaData (int x, int y, int z, int data)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;
			int inChunkX=x & 0x0F;
			int inChunkY=y;
			int inChunkZ=z & 0x0F;
			GetChunk (chunkX, chunkZ).SetBlockMetaData (inChunkX, inChunkY, inChunkZ, data);
		}
	}

	public void SetBlockType (int x, int y, int z, BlockType blockType)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;
			int inChunkX=x & 0x0F;
			int inChunkY=y;
			int inChunkZ=z & 0x0F;

			Chunk chunk=GetChunk(chunkX, chunkZ);
			if(chunk!=null)
				chunk.SetBlockType (inChunkX, inChunkY, inChunkZ, blockType);
		}
	}

	public void SetChunk (Chunk chunk)
	{
		// The chunk is stored by its own coordinates, which must fall inside the window; otherwise
		// the index leaves the array or lands on another slot.
		loadedChunks [(chunk.chunkX - chunkRectMinX) * chunkRectWidthZ + chunk.chunkZ - chunkRectMinZ]=chunk;
	}

	public void SetRectLocalChunk (Chunk chunk, int localX, int localZ)
	{
		loadedChunks [localX * chunkRectWidthZ + localZ]=chunk;
	}

	public void SetSkyLight (int x, int y, int z, byte light)
	{
		if (IsBlockExist (x, y, z))
		{
			int chunkX=x >> 4;
			int chunkZ=z >> 4;
			int inChunkX=x & 0x0F;
			int inChunkY=y;
			int inChunkZ=z & 0x0F;
			GetChunk (chunkX, chunkZ).SetSkyLight (inChunkX, inChunkY, inChunkZ, light);
		}
	}

	public void SpawnMonster (World world)
	{		
		// In the boss stage only chunks in saveChunksInBossStage can spawn, and that list is empty
		// until GetAllVisibleChunksInBossStage runs. Each candidate spawns with chance 1 in 300.
		if (MonoInstance<World>.instance.isInBossStage == true)
		{
			for (int i=0; i<saveChunksInBossStage.Count; i++)
			{
				if (world.worldRandom.Next(300)==0)
				{
					saveChunksInBossStage [i].SpawnMonster (world);
				}
			}
		}
		else
		{
			for (int i=0; i<loadedChunks.Length; i++)
			{
				if (world.worldRandom.Next(300)==0)
				{
					loadedChunks [i].SpawnMonster (world);
				}
			}
		}
	}
	
	public void UpdateTick (World world)
	{
		for (int i=0; i<loadedChunks.Length; i++)
		{
			// Every chunk is ticked on each call, in array order.
			loadedChunks [i].UpdateTick (world);
		}
	}
}
