/*
 * Simulates flowing water. Each update a flowing block does one of four things: it decays when
 * nothing feeds it, settles into still water when enough still or source water surrounds it, falls
 * into the cell below, or spreads one level weaker into its neighbours. Strength lives in the
 * block metadata: falling water is written at maxDecay, and each sideways step lowers it by one.
 * UpdateTick drives this. It uses IsBlockWaterCanFlowTo for the cell below and the inherited
 * IsBlockWaterCanOccupy for neighbours, and flags each chunk it touches. GetFlowDirection reads
 * the same metadata to give a push direction at a world position.
 */
using UnityEngine;

public class BlockWaterFlow : BlockWaterStill
{
	public BlockWaterFlow (BlockType type) : base(type){
	}

	public BlockWaterFlow (BlockType type, Block.DiggingType material) : base(type, material){
	}
	
	public override void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
		meshGenerator.AddWaterFlow(chunk, blockX, blockY, blockZ, x, y, z, blockLight);
	}

	public override int GetDropItem (int metaData)
	{
		return -1;
	}

	/// <summary>
	/// Returns a unit vector. It returns zero when the weighted neighbour offsets cancel out,
	/// because Vector3.Normalize leaves too-small vectors at zero.
	/// </summary>
	public Vector3 GetFlowDirection (Map map, int worldX, int worldY, int worldZ)
	{
		Vector3 flowDirection = Vector3.zero;
		
		// Strength of this block; neighbours are compared against it so water flows away from
		// higher metadata, toward weaker water.
		int metaData = map.GetBlockMetaData(worldX, worldY, worldZ);
		
		// If block above is water, then only ooze downwards
		if (map.IsBlockExist(worldX, worldY + 1, worldZ)) {
			switch (map.GetBlockType(worldX, worldY + 1, worldZ)) {
			case BlockType.WaterFlow:
			case BlockType.WaterStill:
				return new Vector3(0, -1, 0);
			}
		}
		
		for (int i = 0; i < 4; i++) {
			int blockSearchX = worldX;
			int blockSearchZ = worldZ;
			
			switch(i) {
			case 0:
				blockSearchX = worldX - 1;	// West
				break;
			case 1:
				blockSearchZ = worldZ - 1;	// Back
				break;
			case 2:
				blockSearchX += 1;	// East
				break;
			case 3:
				blockSearchZ += 1;	// Front
				break;
			}
			

			// Neighbours outside the map and non-water neighbours add nothing. A neighbour of
			// equal strength adds zero because its power is 0.
			if (map.IsBlockExist(blockSearchX, worldY, blockSearchZ)) {
				switch (map.GetBlockType (blockSearchX, worldY, blockSearchZ)) {
				case BlockType.WaterFlow:
				case BlockType.WaterStill:
					int searchMetaData = map.GetBlockMetaData(blockSearchX, worldY, blockSearchZ);
					int power = metaData - searchMetaData;

					// Example: west neighbour at metadata 5, this block at 3, power -2 gives (2,
					// 0, 0) toward the east, away from the west.
					flowDirection += new Vector3((blockSearchX - worldX) * power, 0.0f, (blockSearchZ - worldZ) * power);
					break;
				}
			}
		}
		
		flowDirection.Normalize();
		return flowDirection;
	}

	/// <summary>
	/// Uses the same classification as IsBlockWaterCanOccupy but without its flowing-water branch.
	/// Flowing water below therefore lands in the default Override case, and UpdateTick checks its
	/// strength itself.
	/// </summary>
	protected OccupyType IsBlockWaterCanFlowTo (Map map, Vector3i pos)
	{
		if (!map.IsBlockExist (pos.x, pos.y, pos.z)) {
			return OccupyType.Forbid;
		}
		Block block = map.GetBlock (pos.x, pos.y, pos.z);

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
	/// World coordinates are the chunk index times 16 plus the local offset; for example, chunkX 2
	/// and x 5 give worldX 37.
	/// </summary>
	public override void UpdateTick (World world, Chunk chunk, int x, int y, int z)
	{
		//ブロックの座標を取得する
		int worldX = (chunk.chunkX << 4) + x;
		int worldY = y;
		int worldZ = (chunk.chunkZ << 4) + z;
		Vector3i pos = new Vector3i (worldX, worldY, worldZ);

		int metaData = chunk.GetBlockMetaData (x, y, z);

		// Counts what still feeds this block: water of any kind directly above, a still neighbour,
		// or a flowing neighbour stronger than this one.
		int waterStillCount = 0;
	

		// Water above counts whatever its kind, including flowing water of any strength.
		if (y < 126) {
			switch (chunk.GetBlockType(x, y + 1, z)) {
			case BlockType.WaterFlow:
			case BlockType.WaterStill:
			case BlockType.Water:
				waterStillCount += 1;
				break;
			}
		}


		// Once the count is positive, the loop stops at the next neighbour that exists. A
		// neighbour outside the map adds one, so water at the map edge counts as fed.
		for (int i = 0; i < Block.directions.Length; i++) {
			Vector3i neighborInWorld = pos + Block.directions [i];

			if (world.map.IsBlockExist (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z)) {
				BlockType neighborType = world.map.GetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z);
				if (neighborType == BlockType.WaterStill) {
					waterStillCount += 1;	
				}
				if (neighborType == BlockType.WaterFlow &&
					world.map.GetBlockMetaData (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z) > metaData) {
					waterStillCount += 1;
				}

				if (waterStillCount <= 0) {
					continue;
				}
				break;
			}
			waterStillCount += 1;
		}
		
		// Unfed water weakens by one step per update: metadata 3 becomes 2, and at 1 the block
		// turns to air with its metadata cleared.
		if (waterStillCount == 0) {
			if (metaData - 1 < 1) {
				chunk.SetBlockType (x, y, z, BlockType.Air);
				chunk.SetBlockMetaData (x, y, z, 0);
			} else {
				chunk.SetBlockMetaData (x, y, z, metaData - 1);
			}
			chunk.markedUpdate = true;
		} else {
			//そうでなければ、hunk内ブロック/境界のブロックをチェック上下左右にあるか
			int countAround = 0;

			// Unlike the feed count above, only source and still water count here, not flowing
			// water.
			if (y < world.map.maxHeight - 1) {
				switch (chunk.GetBlockType(x, y+1, z)) {
				case BlockType.Water:
				case BlockType.WaterStill:
					countAround += 1;
					break;
				}
			}
			
			for (int i = 0; i < Block.directions.Length; i++) {
				Vector3i neighborInWorld = pos + Block.directions [i];
				if (world.map.IsBlockExist (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z)) {
					BlockType neighborType = world.map.GetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z);

					switch (neighborType) {
					case BlockType.Water:
					case BlockType.WaterStill:
						countAround += 1;
						break;
					}
				}
				if (countAround > 1) {
					break;
				}
			}
			// Two or more such blocks, counting the one above, turn this block into still water.
			// Calling OnBlockAdd on the block now at this position lets still water reset its
			// metadata to maxDecay.
			if (countAround > 1) {
				chunk.SetBlockType (x, y, z, BlockType.WaterStill);
				chunk.GetBlock (x, y, z).OnBlockAdd (MonoInstance<World>.instance, worldX, worldY, worldZ);
				chunk.markedUpdate = true;
			} else {
				// Falling takes priority: a replaceable cell below stops any sideways spread this
				// update.
				OccupyType occupyType = IsBlockWaterCanFlowTo (world.map, pos + Vector3i.Down);
				
				switch (occupyType) {
				case OccupyType.Override:
					//空洞を認識したら、さらに下に伸ばそうとする
					if (chunk.GetBlockType (x, y - 1, z) != BlockType.WaterFlow || chunk.GetBlockMetaData (x, y - 1, z) < maxDecay) {
						world.blockRemover.RemoveBlockAt (pos.x, pos.y - 1, pos.z, true);
						chunk.SetBlockType (x, y - 1, z, BlockType.WaterFlow);
						chunk.SetBlockMetaData (x, y - 1, z, maxDecay);
						chunk.markedUpdate = true;
					}
					return;
					
				// Lava below turns into stone, and this water stays where it is.
				case OccupyType.Stone:
					chunk.SetBlockType (x, y - 1, z, BlockType.Stone);
					chunk.markedUpdate = true;
					return;
				
				case OccupyType.Forbid:
				//通常	
				case OccupyType.None:
					// Spreading needs metadata 2 or more so that neighbours get at least 1. A
					// block at 5 feeds 4, which feeds 3, and so on down to 1, which no longer
					// spreads.
					if (metaData >= 2) {
						for (int i = 0; i < Block.directions.Length; i++) {
							Vector3i neighborInWorld = pos + Block.directions [i];
						
							// A flowing neighbour is overridden only when it is weaker than
							// metaData - 1, so equal flows don't keep rewriting each other. A
							// neighbour may sit in another chunk, so that chunk is found from its
							// world coordinates.
							switch (IsBlockWaterCanOccupy(world.map, neighborInWorld, metaData - 1)) {
							//その他のブロックが検出されたら、置き換える
							case OccupyType.Override:
								//水のブロックはregister登録は生成なので、削除をしてから登録する
								world.blockRemover.RemoveBlockAt (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, true);
								world.map.SetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, BlockType.WaterFlow);
								world.map.SetBlockMetaData (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, metaData - 1);
								world.map.GetChunk (neighborInWorld.x >> 4, neighborInWorld.z >> 4).markedUpdate = true;
								break;
							
							//岩検出なら岩に置き換わる
							case OccupyType.Stone:
								world.map.SetBlockType (neighborInWorld.x, neighborInWorld.y, neighborInWorld.z, BlockType.Stone);
								world.map.GetChunk (neighborInWorld.x >> 4, neighborInWorld.z >> 4).markedUpdate = true;
								break;
							}
						}
					}
					break;
				}
			}
		}
	}
}
