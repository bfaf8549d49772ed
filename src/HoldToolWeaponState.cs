using UnityEngine;

/// <summary>
/// Holding a tool or weapon; BlockRemover reads its property for the digging speed. A tap with the
/// hoe (a Reversed tool) ploughs grass land or dirt with air above into farm land; with any other it
/// hits.
/// </summary>
public class HoldToolWeaponState : HandState
{
	private ItemToolProperty toolProperty;

	public override ItemToolProperty GetToolProperty()
	{
		return this.toolProperty;
	}

	public override float GetAdditionDamage()
	{
		return toolProperty != null ? toolProperty.damage : 0f;
	}

	public override void OnInputClick(Vector2 touchPos)
	{
		if (toolProperty == null || toolProperty.toolType != ToolType.Reversed)
		{
			// Any other tool or weapon hits what the tap points at, as the free hand does.
			HandState.free.OnInputClick(touchPos);
			return;
		}
		HandState.handHolder.OnHit();
		PhysicsHelper.RayHitInfo rayHitInfo;
		if (!PhysicsHelper.RayCast(Camera.mainCamera.ScreenPointToRay(touchPos), out rayHitInfo, this.rayCastDistance, true) || !rayHitInfo.blockEntityUnion.IsBlock())
		{
			return;
		}
		World world = MonoInstance<World>.instance;
		Vector3i pos = rayHitInfo.hitAABB.getPos() + world.centerAxis;
		BlockType type = world.map.GetBlockType(pos.x, pos.y, pos.z);
		if ((type != BlockType.GrassLand && type != BlockType.Dirt) || !world.map.IsBlockExist(pos.x, pos.y + 1, pos.z) || world.map.GetBlockType(pos.x, pos.y + 1, pos.z) != BlockType.Air)
		{
			return;
		}
		world.map.SetBlockType(pos.x, pos.y, pos.z, BlockType.FarmLand);
		world.map.GetChunk(pos.x >> 4, pos.z >> 4).isBlockDirty = true;
		world.map.MarkBlockUpdate(pos.x, pos.y, pos.z);
		if (world.isTutorial)
		{
			MonoInstance<TutorialManager>.instance.IsPloughed = true;
		}
	}

	protected override void SetProperty(ItemCommonProperty itemProperty)
	{
		this.toolProperty = (itemProperty as ItemToolProperty);
	}
}
