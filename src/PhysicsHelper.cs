using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Box and ray queries against the blocks of the map and the entities.
/// </summary>
public static class PhysicsHelper
{
	/// <summary>
	/// A box that a moving box may hit.
	/// </summary>
	public class CollideInfo
	{
		public AABB aabb;
	}

	/// <summary>
	/// What a ray hit: a block (id is its block id) or an entity.
	/// </summary>
	public struct BlockEntityUnion
	{
		public bool isBlock;
		public int id;
		public Entity entity;

		public bool IsBlock()
		{
			return isBlock;
		}
	}

	public struct RayHitInfo
	{
		public BlockEntityUnion blockEntityUnion;
		public AABB hitAABB;
		public Vector3 point;
	}

	/// <summary>
	/// The box of the block cell at world (x, y, z) in scene coordinates; with useBlockOffset the
	/// block's own box inside the cell (null when it has none), else the whole cell.
	/// </summary>
	public static AABB GetBlockAABB(int x, int y, int z, bool useBlockOffset)
	{
		World world = MonoInstance<World>.instance;
		float[] offset = new float[] { 0f, 0f, 0f, 1f, 1f, 1f };
		if (useBlockOffset)
		{
			offset = world.map.GetBlock(x, y, z).GetAABBOffset(world.map.GetBlockMetaData(x, y, z));
			if (offset == null)
			{
				return null;
			}
		}
		Vector3i p = new Vector3i(x, y, z) - world.centerAxis;
		return new AABB(p.x + offset[0], p.y + offset[1], p.z + offset[2], p.x + offset[3], p.y + offset[4], p.z + offset[5]);
	}

	public static bool RayCast(Ray ray, out RayHitInfo hitInfo, float distance, bool ignoreLiquid)
	{
		throw new System.NotImplementedException();
	}

	public static bool RayCast(Ray ray, out RayHitInfo hitInfo, float blockDistance, float entityDistance, bool ignoreEntity, bool ignoreLiquid)
	{
		throw new System.NotImplementedException();
	}

	public static List<CollideInfo> GetCollidingAABBs(Entity entity, AABB aabb, bool checkEntity, bool checkBlock, Entity.CollideLayer collideLayer)
	{
		throw new System.NotImplementedException();
	}
}
