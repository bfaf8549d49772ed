using UnityEngine;

/// <summary>
/// Furnace, and the oven (isOven). A tap opens the converter window on the converter kept for the
/// block's position; the converter works on with each update tick of the block.
/// </summary>
public class BlockFurnance : Block
{
	public bool isOven;

	public BlockFurnance(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public BlockFurnance(BlockType type, DiggingType material, bool isOven) : base(type, material)
	{
		this.isOven = isOven;
	}

	public override bool NeedUpdate()
	{
		return true;
	}

	public override void UpdateTick(World world, Chunk chunk, int x, int y, int z)
	{
		ItemTimedConverter converter;
		if (world.converters.TryGetValue(new Vector3i((chunk.chunkX << 4) + x, y, (chunk.chunkZ << 4) + z), out converter))
		{
			converter.UpdateTick(1);
			// The converter is saved with the chunk.
			chunk.isBlockDirty = true;
		}
	}

	public override void OnBlockAdd(World world, int worldX, int worldY, int worldZ)
	{
		// The tutorial turns the camera to the oven it placed.
		if (world.isTutorial && isOven)
		{
			MonoInstance<TutorialManager>.instance.OvenPos = new Vector3i(worldX, worldY, worldZ) - world.centerAxis;
		}
	}

	public override void OnBlockDestroy(World world, int worldX, int worldY, int worldZ)
	{
		world.converters.Remove(new Vector3i(worldX, worldY, worldZ));
	}

	public override bool OnHit(AABB hitAABB)
	{
		World world = MonoInstance<World>.instance;
		// Once the tutorial has moved on to eating, the oven stays shut.
		if (world.isTutorial && MonoInstance<TutorialManager>.instance.forbidFurnance)
		{
			return false;
		}
		MonoInstance<AudioManager>.instance.PlayBlockInterface();
		// The hit box is relative to centerAxis; the converter is kept by its map position.
		Vector3i pos = hitAABB.getPos() + world.centerAxis;
		ItemTimedConverter converter;
		if (!world.converters.TryGetValue(pos, out converter))
		{
			converter = new ItemTimedConverter(world.itemPackage);
			converter.SetPosition(pos);
			world.converters[pos] = converter;
		}
		MonoInstance<GameSceneController>.instance.uiConverter.Show(converter, isOven);
		return true;
	}
}
