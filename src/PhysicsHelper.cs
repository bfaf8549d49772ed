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
		public Entity entity;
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

	/// <summary>
	/// The first block face the ray meets within distance (blocks only).
	/// </summary>
	public static bool RayCast(Ray ray, out RayHitInfo hitInfo, float distance, bool ignoreLiquid)
	{
		return RayCast(ray, out hitInfo, distance, 0f, true, ignoreLiquid);
	}

	/// <summary>
	/// The nearest of: the first block box within blockDistance (liquids only when not ignored,
	/// otherwise blocks that take rays) and, unless ignored, the first creature box within
	/// entityDistance.
	/// </summary>
	public static bool RayCast(Ray ray, out RayHitInfo hitInfo, float blockDistance, float entityDistance, bool ignoreEntity, bool ignoreLiquid)
	{
		hitInfo = new RayHitInfo();
		Vector3 origin = ray.origin;
		Vector3 dir = ray.direction.normalized;
		float nearest = float.MaxValue;
		World world = MonoInstance<World>.instance;
		if (world != null && world.map != null)
		{
			Vector3i axis = world.centerAxis;
			// Walks the cells the ray crosses, in order, until a box is hit.
			int x = Mathf.FloorToInt(origin.x);
			int y = Mathf.FloorToInt(origin.y);
			int z = Mathf.FloorToInt(origin.z);
			int stepX = dir.x > 0f ? 1 : -1;
			int stepY = dir.y > 0f ? 1 : -1;
			int stepZ = dir.z > 0f ? 1 : -1;
			float deltaX = dir.x != 0f ? Mathf.Abs(1f / dir.x) : float.MaxValue;
			float deltaY = dir.y != 0f ? Mathf.Abs(1f / dir.y) : float.MaxValue;
			float deltaZ = dir.z != 0f ? Mathf.Abs(1f / dir.z) : float.MaxValue;
			float maxX = dir.x != 0f ? ((stepX > 0 ? x + 1 - origin.x : origin.x - x) * deltaX) : float.MaxValue;
			float maxY = dir.y != 0f ? ((stepY > 0 ? y + 1 - origin.y : origin.y - y) * deltaY) : float.MaxValue;
			float maxZ = dir.z != 0f ? ((stepZ > 0 ? z + 1 - origin.z : origin.z - z) * deltaZ) : float.MaxValue;
			float travelled = 0f;
			while (travelled <= blockDistance)
			{
				int bx = x + axis.x;
				int by = y + axis.y;
				int bz = z + axis.z;
				Block block = world.map.GetBlock(bx, by, bz);
				if (block != null && block.type != BlockType.Air && (block.IsWater() || block.IsLiquid() ? !ignoreLiquid : block.CanRayCheck()))
				{
					AABB box = GetBlockAABB(bx, by, bz, !block.IsWater());
					float t;
					if (box != null && IntersectRay(box, origin, dir, out t) && t <= blockDistance)
					{
						nearest = t;
						hitInfo.blockEntityUnion.isBlock = true;
						hitInfo.blockEntityUnion.id = block.blockID;
						hitInfo.hitAABB = box;
						break;
					}
				}
				if (maxX < maxY && maxX < maxZ)
				{
					travelled = maxX;
					maxX += deltaX;
					x += stepX;
				}
				else if (maxY < maxZ)
				{
					travelled = maxY;
					maxY += deltaY;
					y += stepY;
				}
				else
				{
					travelled = maxZ;
					maxZ += deltaZ;
					z += stepZ;
				}
			}
		}
		if (!ignoreEntity)
		{
			for (int i = 0; i < Entity.activeEntities.Count; i++)
			{
				EntityLiving entity = Entity.activeEntities[i] as EntityLiving;
				float t;
				if (entity != null && entity.aabb != null && IntersectRay(entity.aabb, origin, dir, out t) && t <= entityDistance && t < nearest)
				{
					nearest = t;
					hitInfo.blockEntityUnion.isBlock = false;
					hitInfo.blockEntityUnion.id = entity.entityID;
					hitInfo.blockEntityUnion.entity = entity;
					hitInfo.hitAABB = entity.aabb;
				}
			}
		}
		if (nearest == float.MaxValue)
		{
			return false;
		}
		hitInfo.point = origin + dir * nearest;
		return true;
	}

	/// <summary>
	/// Slab test: the distance along dir at which the ray enters the box (0 when it starts inside).
	/// </summary>
	static bool IntersectRay(AABB box, Vector3 origin, Vector3 dir, out float t)
	{
		float tMin = 0f;
		float tMax = float.MaxValue;
		t = 0f;
		if (!Slab(box.minX, box.maxX, origin.x, dir.x, ref tMin, ref tMax) || !Slab(box.minY, box.maxY, origin.y, dir.y, ref tMin, ref tMax) || !Slab(box.minZ, box.maxZ, origin.z, dir.z, ref tMin, ref tMax))
		{
			return false;
		}
		t = tMin;
		return true;
	}

	static bool Slab(float min, float max, float origin, float dir, ref float tMin, ref float tMax)
	{
		if (Mathf.Abs(dir) < 1e-6f)
		{
			return origin >= min && origin <= max;
		}
		float t1 = (min - origin) / dir;
		float t2 = (max - origin) / dir;
		if (t1 > t2)
		{
			float swap = t1;
			t1 = t2;
			t2 = swap;
		}
		tMin = Mathf.Max(tMin, t1);
		tMax = Mathf.Min(tMax, t2);
		return tMin <= tMax;
	}

	/// <summary>
	/// The boxes inside aabb that entity may hit: block boxes of blocks that stop entities and,
	/// with checkEntity, the boxes of other moving entities of the layer (Animal: creatures only).
	/// </summary>
	public static List<CollideInfo> GetCollidingAABBs(Entity entity, AABB aabb, bool checkEntity, bool checkBlock, Entity.CollideLayer collideLayer)
	{
		List<CollideInfo> result = new List<CollideInfo>();
		World world = MonoInstance<World>.instance;
		if (checkBlock && world != null && world.map != null)
		{
			Vector3i axis = world.centerAxis;
			int minX = Mathf.FloorToInt(aabb.minX) + axis.x;
			int maxX = Mathf.FloorToInt(aabb.maxX) + axis.x;
			int minY = Mathf.FloorToInt(aabb.minY) + axis.y - 1;
			int maxY = Mathf.FloorToInt(aabb.maxY) + axis.y;
			int minZ = Mathf.FloorToInt(aabb.minZ) + axis.z;
			int maxZ = Mathf.FloorToInt(aabb.maxZ) + axis.z;
			for (int x = minX; x <= maxX; x++)
			{
				for (int z = minZ; z <= maxZ; z++)
				{
					for (int y = minY; y <= maxY; y++)
					{
						Block block = world.map.GetBlock(x, y, z);
						if (block == null || !block.IsCollideWithEntity())
						{
							continue;
						}
						AABB box = GetBlockAABB(x, y, z, true);
						if (box != null && Overlaps(box, aabb))
						{
							CollideInfo info = new CollideInfo();
							info.aabb = box;
							result.Add(info);
						}
					}
				}
			}
		}
		if (checkEntity)
		{
			for (int i = 0; i < Entity.activeEntities.Count; i++)
			{
				Entity other = Entity.activeEntities[i];
				if (other == null || other == entity || other.aabb == null || other.IsStaticEntity() || other is EntityFallObject || other is EntityProjectile)
				{
					continue;
				}
				if (collideLayer == Entity.CollideLayer.Animal && !(other is EntityLiving))
				{
					continue;
				}
				if (Overlaps(other.aabb, aabb))
				{
					CollideInfo info = new CollideInfo();
					info.aabb = other.aabb;
					info.entity = other;
					result.Add(info);
				}
			}
		}
		return result;
	}

	static bool Overlaps(AABB a, AABB b)
	{
		return a.maxX > b.minX && a.minX < b.maxX && a.maxY > b.minY && a.minY < b.maxY && a.maxZ > b.minZ && a.minZ < b.maxZ;
	}
}
