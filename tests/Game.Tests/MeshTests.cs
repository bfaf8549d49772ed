using UnityEngine;
using Xunit;

// Chunk meshes of the world that the game scene loads.
public class MeshTests : GameTest
{
	World Enter()
	{
		PlayerPrefs.SetInt("MapSize", 0);
		EnterWorld(10);
		Assert.True(World.instance.isLoaded);
		return World.instance;
	}

	static Vector3[] Vertices(Chunk chunk)
	{
		return chunk.chunkGameObject.GetComponent<MeshFilter>().sharedMesh.vertices;
	}

	// Sets a block in the sky of the chunk and lets the world remesh the chunk.
	int Place(Chunk chunk, int x, int y, int z, BlockType type, int metaData)
	{
		Assert.Equal(BlockType.Air, chunk.GetBlockType(x, y, z));
		chunk.SetBlockType(x, y, z, type);
		chunk.SetBlockMetaData(x, y, z, metaData);
		chunk.markedUpdate = true;
		Run("frames 1");
		return Vertices(chunk).Length;
	}

	[Fact]
	public void LoadedChunkHasAMeshAtItsPlace()
	{
		World world = Enter();
		Chunk chunk = world.map.GetRectLocalChunk(4, 4);
		Assert.NotEmpty(Vertices(chunk));
		Vector3 corner = new Vector3((chunk.chunkX << 4) - world.centerAxis.x, -world.centerAxis.y, (chunk.chunkZ << 4) - world.centerAxis.z);
		Assert.Equal(corner, chunk.chunkGameObject.transform.position);
	}

	[Fact]
	public void TouchingCubesHideTheFaceBetweenThemAndATorchAddsItsOwnQuads()
	{
		Chunk chunk = Enter().map.GetRectLocalChunk(4, 4);
		int before = Vertices(chunk).Length;
		int one = Place(chunk, 5, 124, 5, BlockType.Stone, 0);
		Assert.Equal(before + 24, one);
		Assert.Equal(one + 16, Place(chunk, 6, 124, 5, BlockType.Stone, 0));
		int torch = Place(chunk, 5, 125, 5, BlockType.Torch, 5) - one - 16;
		Assert.Equal(24, torch);
		// The torch is a thin stick in the middle of its cell, standing on the stone.
		foreach (Vector3 v in Vertices(chunk))
		{
			if (v.y > 125 && v.y < 126)
			{
				Assert.InRange(v.x, 5.4f, 5.6f);
				Assert.InRange(v.z, 5.4f, 5.6f);
			}
		}
	}
}
