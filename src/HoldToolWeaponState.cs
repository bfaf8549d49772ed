using UnityEngine;

/// <summary>
/// Holding a tool or weapon; BlockRemover reads its property for the digging speed.
/// </summary>
public class HoldToolWeaponState : HandState
{
	private ItemToolProperty toolProperty;

	public override ItemToolProperty GetToolProperty()
	{
		return this.toolProperty;
	}

	protected override void SetProperty(ItemCommonProperty itemProperty)
	{
		this.toolProperty = (itemProperty as ItemToolProperty);
	}
}
