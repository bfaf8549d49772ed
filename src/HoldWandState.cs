using UnityEngine;

/// <summary>
/// Holding a magic wand.
/// </summary>
public class HoldWandState : HandState
{
	private ItemToolProperty wandProperty;

	/// <summary>
	/// A tap casts the learned attack magic.
	/// </summary>
	public override void OnInputClick(Vector2 touchPos)
	{
		HandState.handHolder.OnShootMagic();
	}

	protected override void SetProperty(ItemCommonProperty itemProperty)
	{
		this.wandProperty = (itemProperty as ItemToolProperty);
	}
}
