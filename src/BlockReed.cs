/// <summary>
/// A flower block whose AABB offset is the same fixed six values for every metaData, set per
/// instance by either constructor.
/// </summary>
public class BlockReed:BlockFlower{
	
	private float[] reedAABBOffset;
	
	public BlockReed(BlockType type) : base(type){
		this.reedAABBOffset = new float[]{0.1F, 0.0F, 0.1F, 0.9F, 0.8F, 0.9F};
	}
	
	public BlockReed(BlockType type, DiggingType material) : base(type, material){
		this.reedAABBOffset = new float[]{0.1F, 0.0F, 0.1F, 0.9F, 0.8F, 0.9F};
	}
	
	public override float[] GetAABBOffset(int metaData){
		return this.reedAABBOffset;
	}
}
