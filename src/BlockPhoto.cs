/*
 * A wall-mounted photo block whose bounding box, placement and removal depend on its metaData,
 * which is read as a facing from 1 to 5.
 */
using UnityEngine;

public class BlockPhoto : Block {
	/// <summary>
	/// Five sets of six offset values shared by all photo blocks, stored so that metaData n selects
	/// entry n-1.
	/// </summary>
	private static float[][] photoAABBOffset;

	public BlockPhoto(BlockType type) : base(type){
	}
	
	public BlockPhoto(BlockType type, DiggingType material) : base(type, material){
	}
	
	static BlockPhoto(){
		//墙壁
		float[] wallOffset = new float[6];
		// New arrays start at zero, so only the three values set below are non-zero.
		wallOffset[3] = 1F;
		wallOffset[4] = 1F;
		wallOffset[5] = 0.1F;
		//南
		float[] southOffset = new float[]{0F, 0F, 0.9F, 1F, 1F, 1F};
		//北
		float[] northOffset = new float[]{0.9F, 0F, 0F, 1F, 1F, 1F};

		//东
		float[] eastOffset = new float[6];
		eastOffset[3] = 0.1F;
		eastOffset[4] = 1F;
		eastOffset[5] = 1F;
		//西
		float[] westOffset = new float[]{0F, 0F, 0.4F, 1F, 1F, 0.6F};
		
		// The array order fixes the metaData mapping: 1 wall, 2 south, 3 north, 4 east, 5 west.
		BlockPhoto.photoAABBOffset = new float[][]{wallOffset, southOffset, northOffset, eastOffset, westOffset};
	}

	/// <summary>
	/// 能否放置方块
	/// </summary>
	public override bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction){
		// Allows only the four side directions, and only against a solid block.
		return direction != BlockFromDirection.Up && direction != BlockFromDirection.Down && attachBlock.IsSolid();
	}

	/// <summary>
	/// 是否转换方块
	/// </summary>
	public override DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData){
		// 面对南面，方块元数据为1
		return direction == BlockFromDirection.Back && metaData == 1 ? DiggingConvertType.Air : 
		(
			// 面对北面，方块元数据为2
			direction == BlockFromDirection.Forward && metaData == 2 ? DiggingConvertType.Air : 
			(
				// 面对东面，方块元数据为3
				direction == BlockFromDirection.Right && metaData == 3 ? DiggingConvertType.Air : 
				(
					// 面对西面，方块元数据为4
					direction == BlockFromDirection.Left && metaData == 4 ? DiggingConvertType.Air : 
					(
						// 面对下面，方块元数据为5
						direction == BlockFromDirection.Down && metaData == 5 ? DiggingConvertType.Air : 
						DiggingConvertType.None
					)
				)
			)
		);
	}

	/// <summary>
	/// 生成方块网格
	/// </summary>
	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight){
		// 添加相片
		meshGenerator.AddPhoto(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
	}

	/// <summary>
	/// 获取AABB偏移量
	/// </summary>
	public override float[] GetAABBOffset(int metaData){
		// Example: metaData 2 returns the south entry, while 0, negative values and anything above
		// 5 return null.
		return metaData >= 1 && metaData <= photoAABBOffset.Length ? photoAABBOffset[metaData - 1] : null;
	}

	/// <summary>
	/// 是否是方向性的方块
	/// </summary>
	public override bool IsDirectional(){
		return true;
	}
}
