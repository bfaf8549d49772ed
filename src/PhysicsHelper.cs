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

	public static AABB GetBlockAABB(int x, int y, int z, bool useBlockOffset)
	{
		throw new System.NotImplementedException();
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
