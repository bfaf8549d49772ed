using UnityEngine;

/// <summary>
/// Chest: a tap opens the chest window on the package kept for its position; breaking it drops
/// what it holds.
/// </summary>
public class BlockChest : Block
{
	public BlockChest(BlockType type, DiggingType material) : base(type, material)
	{
	}

	public override bool OnHit(AABB hitAABB)
	{
		MonoInstance<AudioManager>.instance.PlayBlockInterface();
		World world = MonoInstance<World>.instance;
		// The hit box is relative to centerAxis; the chest is kept by its map position.
		Vector3i pos = hitAABB.getPos() + world.centerAxis;
		ItemPackage package = world.chestPackageController.GetPackage(pos);
		if (package == null)
		{
			package = world.chestPackageController.Register(pos);
		}
		GameSceneController game = MonoInstance<GameSceneController>.instance;
		game.uiPlaying.Hide();
		game.uiChest.Show(package, world.map.GetChunk(pos.x >> 4, pos.z >> 4));
		return true;
	}

	public override void OnBlockDestroy(World world, int worldX, int worldY, int worldZ)
	{
		Vector3i pos = new Vector3i(worldX, worldY, worldZ);
		ItemPackage package = world.chestPackageController.GetPackage(pos);
		if (package == null)
		{
			return;
		}
		for (int i = 0; i < package.currentCapacity; i++)
		{
			ItemPackageEntry entry = package.itemEntrys[i];
			if (entry != null && entry.id >= 0 && entry.count > 0)
			{
				MonoInstance<FallObjectController>.instance.CreateFallObject(
					PhysicsHelper.GetBlockAABB(worldX, worldY, worldZ, false), entry.id, entry.count, entry.durability);
			}
		}
		world.chestPackageController.Unregister(pos, true);
	}
}
