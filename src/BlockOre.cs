/*
 * An ore block that drops a fixed item ID when one is given, and otherwise falls back to the base
 * block's drop.
 */
using UnityEngine;

public class BlockOre:Block{
	private int dropItemID;
	public BlockOre(BlockType type) : base(type){
		this.dropItemID = -1;
	}

	public BlockOre(BlockType type, DiggingType material) : base(type, material){
		this.dropItemID = -1;
	}

	public BlockOre(BlockType type, DiggingType material, int dropItem) : base(type, material){
		this.dropItemID = dropItem;
	}

	public override int GetDropItem (int metaData){
		// A negative ID, which the first two constructors set to -1, defers to Block.GetDropItem.
		if (this.dropItemID < 0){
			return base.GetDropItem(metaData);
		}
		return this.dropItemID;
	}
}
