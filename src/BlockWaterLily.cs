/*
 * A lily that can only be placed onto a Water block from the Down direction. It is drawn as
 * crossed faces and has a fixed collision box smaller than a full block.
 */
using UnityEngine;

public class BlockWaterLily : Block
{
	/// <summary>
	/// Each instance allocates its own array. GetAABBOffset returns that same array for every
	/// metadata value, so all callers share it.
	/// </summary>
	float[] waterLilyAABBOffset;
	public BlockWaterLily (BlockType type) : base(type){
		waterLilyAABBOffset = new float[6]{ 0.1f, 0.0f, 0.1f, 0.9f, 0.4f, 0.9f };
	}
	
	public BlockWaterLily (BlockType type, Block.DiggingType material) : base(type, material){
		waterLilyAABBOffset = new float[6]{ 0.1f, 0.0f, 0.1f, 0.9f, 0.4f, 0.9f };
	}
	
	public override bool CanPlaceBlockAt (Block attachBlock, Block.BlockFromDirection direction)
	{
		return direction == Block.BlockFromDirection.Down && attachBlock.type == BlockType.Water;
	}
	
	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddCrossFace (chunk, type, blockX, blockY, blockZ, x, y, z, blockLight, 0);
	}
	
	public override float[] GetAABBOffset (int metaData)
	{
		return waterLilyAABBOffset;
	}
}
