using UnityEngine;

/// <summary>
/// Holding a magic wand.
/// </summary>
public class HoldWandState : HandState
{
	private ItemToolProperty wandProperty;

	protected override void SetProperty(ItemCommonProperty itemProperty)
	{
		this.wandProperty = (itemProperty as ItemToolProperty);
	}
}
