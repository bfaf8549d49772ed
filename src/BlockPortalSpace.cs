/*
 * A portal interior block that drops nothing and, when its metaData is 1, spawns a portal-light
 * particle during mesh generation.
 */
using UnityEngine;

public class BlockPortalSpace:Block{
	
	public BlockPortalSpace(BlockType type) : base(type){
		
	}
	
	public BlockPortalSpace(BlockType type, DiggingType material) : base(type,material){
		
	}

	/// <summary>
	/// 生成方块网格
	/// </summary>
	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight){
		int metaData = map.GetBlockMetaData(blockX, blockY, blockZ);
		//发光的传送门空气
		if(metaData == 1){
			Vector3i pos = new Vector3i(blockX, blockY, blockZ);
			Vector3i localPos = pos - MonoInstance<World>.instance.centerAxis;
			// The particle is keyed by the world position and placed at the local block's
			// horizontal center, one unit above the block's base.
			MonoInstance<ParticleController>.instance.Create(ParticleType.PortalLight, pos, new Vector3(localPos.x + 0.5f, localPos.y + 1, localPos.z + 0.5f));
		}
	}

	/// <summary>
	/// 获取掉落物
	/// </summary>
	public override int GetDropItem(int metaData){
		return -1;
	}
}
