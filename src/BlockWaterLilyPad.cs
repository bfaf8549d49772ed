/*
 * A flat lily pad that can only be placed onto a Water block from the Down direction. It is drawn
 * as a single plane and converts to air when digging is reported from Down.
 */
using UnityEngine;

public class BlockWaterLilyPad : Block
{
	public BlockWaterLilyPad (BlockType type) : base(type){
	}
	
	public BlockWaterLilyPad (BlockType type, Block.DiggingType material) : base(type, material){
	}
	
	public override bool CanPlaceBlockAt (Block attachBlock, Block.BlockFromDirection direction)
	{
		return direction == Block.BlockFromDirection.Down && attachBlock.type == BlockType.Water;
	}
	
	/// <summary>
	/// Only the Down direction converts the pad to air; every other direction returns None.
	/// </summary>
	public override DiggingConvertType ConvertAfterDiggingAround (Block.BlockFromDirection direction, int metaData)
	{
		if (direction == Block.BlockFromDirection.Down) {
			return DiggingConvertType.Air;
		}
		return DiggingConvertType.None;
	}
	
	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddPlane (chunk, blockX, blockY, blockZ, x, y, z, type, -0.1f, true, blockLight);
	}
}
