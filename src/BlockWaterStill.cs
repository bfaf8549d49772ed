/*
 * Defines still water and the shared rules for where water may go. IsBlockWaterCanOccupy sorts a
 * target cell into an OccupyType. UpdateTick uses it to turn fully enclosed still water into
 * source water, or otherwise to fall or spread as flowing water, turning lava into stone.
 * BlockWaterFlow inherits maxDecay, the enum and the classifier. OnHit lets an empty bucket scoop
 * the block up.
 */
using UnityEngine;

public class BlockWaterStill : Block
{
	/// <summary>
	/// The strength given to new still water and to water falling from it; both constructors set it
	/// to 5.
	/// </summary>
	public int maxDecay;
	/// <summary>
	/// None means the cell is already still or source water. Forbid means water can't enter.
	/// Override means replace the cell with flowing water. Stone means lava that turns to stone.
	/// </summary>
	protected enum OccupyType
	{
		None,
		Forbid,
		Override,
		Stone
	}
	
	public BlockWaterStill (BlockType type) : base(type){
		maxDecay = 5;
	}
	
	public BlockWaterStill (BlockType type, Block.DiggingType material) : base(type, material){
		maxDecay = 5;
	}
	
	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddWaterStill (chunk, blockX, blockY, blockZ, x, y, z, blockLight);
	}

	public override int GetDropItem (int metaData)
	{
		return -1;
	}
	

	/// <summary>
	/// A flowing target is overridden only when it is weaker than metaData; for example, a flow at
	/// 3 gives way to 4 but is kept against 3 or 2. Missing cells, solid blocks, glass and
	/// entity-colliding blocks are Forbid.
	/// </summary>
	protected OccupyType IsBlockWaterCanOccupy (Map map, Vector3i pos, int metaData)
	{
		if (!map.IsBlockExist (pos.x, pos.y, pos.z)) {
			return OccupyType.Forbid;
		}
		Block block = map.GetBlock (pos.x, pos.y, pos.z);
		if (block.type == BlockType.WaterFlow) {
			int searchMetaData = map.GetBlockMetaData(pos.x, pos.y, pos.z);
			if (searchMetaData < metaData) {
				return OccupyType.Override;
			}
			
			return OccupyType.Forbid;
		}

		if (block.IsSolid () || block.type == BlockType.Glass || block.blockProperty.isCollideWithEntity) {
			return OccupyType.Forbid;
		} else {
			switch (block.type) {
			case BlockType.WaterStill:
			case BlockType.Water:
				return OccupyType.None;
			case BlockType.LavaFlow:
			case BlockType.LavaStill:
				return OccupyType.Stone;
			default:
				return OccupyType.Override;
			}
		}
	}
	public override bool NeedUpdate ()
	{
		return true;
	}

	/// <summary>
	/// Every addition starts at full strength, which BlockWaterFlow relies on when it converts a
	/// block into still water.
	/// </summary>
	public override void OnBlockAdd (World world, int worldX, int worldY, int worldZ)
	{
		world.map.SetBlockMetaData (worldX, worldY, worldZ, maxDecay);
	}

	public override bool OnHit (AABB hitAABB)
	{
		// Only an empty bucket scoops water; with any other held item the method returns false and
		// changes nothing.
		if (MonoInstance<World>.instance.handHolder.currentHoldItemId != Item.emptyBucket.id) {
			return false;
		}
		
		MonoInstance<AudioManager>.instance.PlayBlockWater();
		MonoInstance<World>.instance.handHolder.ChangeCurrentHoldItem (Item.waterBucket.id);
		
		// The hit box position is shifted by the world's centerAxis before it is used as the block
		// position to remove.
		Vector3i pos = (Vector3i)hitAABB.getPos ();
		pos += MonoInstance<World>.instance.centerAxis;
		MonoInstance<World>.instance.blockRemover.RemoveBlockAt (pos.x, pos.y, pos.z, false);
		MonoInstance<World>.instance.blockAdder.ChangeCurrentBlockType (BlockType.WaterStill);
		
		return true;
	}


	public override void UpdateTick (World world, Chunk chunk, int x, int y, int z)
	{
		//ブロックの座標を取得する
		int worldX = (chunk.chunkX << 4) + x;
		int worldY = y;
		int worldZ = (chunk.chunkZ << 4) + z;
		Vector3i pos = new Vector3i (worldX, worldY, worldZ);
		
		// At y 0 there is nothing below, so the block starts out counted as enclosed.
		bool isEnclosed = true;
		
		//最下位でなければ 下が孤立しているかどうか 
		if (y > 0) {
			BlockType belowType = chunk.GetBlockType (x, y-1, z);
			isEnclosed = Block.IsSolid (belowType) || belowType == BlockType.Water || belowType == BlockType.WaterStill;
		}
		
		if (isEnclosed) {
			// Neighbours outside the map are skipped and leave the flag as it was; the first open
			// neighbour ends the search.
			for (int i = 0; i < Block.directions.Length; i++) {
				Vector3i neighborInWorld = pos + Block.directions [i];
			
				if (world.map.IsBlockExist (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z)) {
					BlockType type = world.map.GetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z);
					isEnclosed = Block.IsSolid (type) || type == BlockType.Water || type == BlockType.WaterStill;
				}
				if (!isEnclosed) {
					break;
				}
			}
		}
		
		if (isEnclosed) {
			//Waterに変換	
			chunk.SetBlockType (x, y, z, BlockType.Water);
			chunk.markedUpdate = true;
			return;
		}
		// Flowing water below is replaced only when it is weaker than maxDecay.
		OccupyType occupyType = IsBlockWaterCanOccupy (world.map, pos + Vector3i.Down, maxDecay);
		switch (occupyType) {
		case OccupyType.Override:
			world.blockRemover.RemoveBlockAt (pos.x, pos.y - 1, pos.z, true);
			chunk.SetBlockType (x, y - 1, z, BlockType.WaterFlow);
			chunk.SetBlockMetaData (x, y - 1, z, maxDecay);
			chunk.markedUpdate = true;
			return;
		
		case OccupyType.Stone:
			chunk.SetBlockType (x, y - 1, z, BlockType.Stone);
			chunk.markedUpdate = true;
			return;
		
		case OccupyType.None:
		case OccupyType.Forbid:
			// When the cell below is blocked or already water, the water spreads sideways at
			// maxDecay - 1, which is 4 with the default.
			for (int i = 0; i < Block.directions.Length; i++) {
				Vector3i neighborInWorld = pos + Block.directions [i];

				switch (IsBlockWaterCanOccupy(world.map, neighborInWorld, maxDecay - 1)) {
				//その他のブロックが検出されたら、置き換える
				case OccupyType.Override:
					//水のブロックはregister登録は生成なので、削除をしてから登録する
					world.blockRemover.RemoveBlockAt (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, true);
					world.map.SetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, BlockType.WaterFlow);
					world.map.SetBlockMetaData (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, maxDecay - 1);
					world.map.GetChunk (neighborInWorld.x >> 4, neighborInWorld.z >> 4).markedUpdate = true;
					break;
				
				//岩検出なら岩に置き換わる
				case OccupyType.Stone:
					world.map.SetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, BlockType.Stone);
					world.map.GetChunk (neighborInWorld.x >> 4, neighborInWorld.z >> 4).markedUpdate = true;
					break;
				}
			}
			break;
		}
	}
}
