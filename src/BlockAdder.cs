using UnityEngine;

/// <summary>
/// Places blocks for the player; remembers which block type the next placement puts down.
/// </summary>
public class BlockAdder
{
	public BlockType currentBlockType;

	public void ChangeCurrentBlockType(BlockType type)
	{
		currentBlockType = type;
	}

	/// <summary>
	/// Puts currentBlockType next to the face of the block whose cell holds localPoint (a scene
	/// point just inside the hit face): the face is the cell side nearest to the point. Returns
	/// false when the place is taken or the block refuses the block it would attach to.
	/// </summary>
	public bool AddBlockAt(World world, Vector3 localPoint)
	{
		Map map = world.map;
		Vector3i hit = new Vector3i(Mathf.FloorToInt(localPoint.x), Mathf.FloorToInt(localPoint.y), Mathf.FloorToInt(localPoint.z));
		float fx = localPoint.x - hit.x;
		float fy = localPoint.y - hit.y;
		float fz = localPoint.z - hit.z;
		// The new cell lies past the nearest side; direction names where the hit block then lies.
		Vector3i offset = new Vector3i(0, 1, 0);
		BlockFromDirection direction = BlockFromDirection.Down;
		float nearest = 1f - fy;
		if (fy < nearest) { nearest = fy; offset = new Vector3i(0, -1, 0); direction = BlockFromDirection.Up; }
		if (fx < nearest) { nearest = fx; offset = new Vector3i(-1, 0, 0); direction = BlockFromDirection.Right; }
		if (1f - fx < nearest) { nearest = 1f - fx; offset = new Vector3i(1, 0, 0); direction = BlockFromDirection.Left; }
		if (fz < nearest) { nearest = fz; offset = new Vector3i(0, 0, -1); direction = BlockFromDirection.Forward; }
		if (1f - fz < nearest) { offset = new Vector3i(0, 0, 1); direction = BlockFromDirection.Back; }
		Vector3i attach = hit + world.centerAxis;
		Vector3i target = attach + offset;
		if (target.y < 0 || target.y >= map.maxHeight || !map.IsBlockExist(target.x, target.y, target.z))
		{
			return false;
		}
		Block block = Block.blocks[(int)currentBlockType];
		Block old = map.GetBlock(target.x, target.y, target.z);
		if (block == null || (old.type != BlockType.Air && !old.IsWater() && !old.IsReplaceable()))
		{
			return false;
		}
		if (!block.CanPlaceBlockAt(map.GetBlock(attach.x, attach.y, attach.z), direction) || !block.CanBlockPlacedByPlayer(world, target.x, target.y, target.z, (int)direction, 0))
		{
			return false;
		}
		// A block that stops entities may not be put where the player stands.
		AABB box = world.player.aabb;
		Vector3i cell = hit + offset;
		if (block.IsCollideWithEntity() && box != null && box.maxX > cell.x && box.minX < cell.x + 1 && box.maxY > cell.y && box.minY < cell.y + 1 && box.maxZ > cell.z && box.minZ < cell.z + 1)
		{
			return false;
		}
		// A tutorial building step may refuse a block outside its marked cells.
		if (world.isTutorial && !MonoInstance<TutorialManager>.instance.CheckBuildingComplete(currentBlockType, target))
		{
			return false;
		}
		Chunk chunk = map.GetChunk(target.x >> 4, target.z >> 4);
		int x = target.x & 15;
		int z = target.z & 15;
		chunk.SetBlockType(x, target.y, z, currentBlockType);
		// Wall blocks face away from the block they hang on: 1 Back, 2 Forward, 3 Right, 4 Left, 5 Down.
		int metaData = 0;
		if (block.IsDirectional())
		{
			metaData = direction == BlockFromDirection.Back ? 1 : direction == BlockFromDirection.Forward ? 2 : direction == BlockFromDirection.Right ? 3 : direction == BlockFromDirection.Left ? 4 : 5;
		}
		chunk.SetBlockMetaData(x, target.y, z, metaData);
		block.OnBlockAdd(world, target.x, target.y, target.z);
		chunk.isBlockDirty = true;
		if (block.RenderAsNormalBlock())
		{
			// A block above the column top shades the cells down to the old top.
			int height = chunk.GetHeight(x, z);
			if (target.y > height)
			{
				chunk.UpdateHeightMap(x, z);
				world.lightProcessor.RecalculateSkyLightAroundOnTop(target.x, target.z, height, target.y);
			}
			else
			{
				world.lightProcessor.RecalculateSkyLightAround(target.x, target.y, target.z, 0);
			}
			world.lightProcessor.RecalculateBlockLightAround(target.x, target.y, target.z, 0);
		}
		if (currentBlockType == BlockType.Torch || currentBlockType == BlockType.Fire || currentBlockType == BlockType.Lamp)
		{
			world.lightProcessor.RecalculateBlockLightAround(target.x, target.y, target.z, 15);
		}
		else if (currentBlockType == BlockType.LightFlower)
		{
			world.lightProcessor.RecalculateBlockLightAround(target.x, target.y, target.z, 11);
		}
		// The chunk and the chunks whose faces or light it touches are meshed again.
		chunk.markedUpdate = true;
		map.MarkBlockUpdate(target.x - 1, target.y, target.z);
		map.MarkBlockUpdate(target.x + 1, target.y, target.z);
		map.MarkBlockUpdate(target.x, target.y, target.z - 1);
		map.MarkBlockUpdate(target.x, target.y, target.z + 1);
		foreach (Chunk lit in map.GetAllChunks())
		{
			if (lit.isLightDirt)
			{
				lit.isLightDirt = false;
				lit.markedUpdate = true;
			}
		}
		if (world.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.InsertPlacedBlock(currentBlockType);
		}
		return true;
	}
}
