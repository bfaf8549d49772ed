/// <summary>
/// Scatters ore veins through a chunk by replacing stone. Decorate makes countPerChunk attempts,
/// and each attempt passes if probabilityPercentage is 100 or more, or if a 0–99 roll falls below
/// it. A passing attempt picks a centre and a size from 1 to 3, then turns every Stone block within
/// that Manhattan distance into oreType through the shared World map.
/// </summary>
public class OreGenerator : DecorationGenerator {
    private int countPerChunk, maxHeight, minHeight;
    private BlockType oreType;
    private int probabilityPercentage;

    public OreGenerator(BlockType oreType, int minHeight, int maxHeight, int count,
        int probabilityPercentage)
    {
        this.oreType = oreType;
        this.minHeight = minHeight;
        this.maxHeight = maxHeight;
        this.countPerChunk = count;
        this.probabilityPercentage = probabilityPercentage;
    }

    public override void Decorate(Chunk chunk, System.Random rand) {
        // Centres start a quarter chunk inside this chunk and span 1.5 chunk widths, so veins can
        // reach neighbouring chunks; with width 16 and chunkX 2, x runs from 36 to 59.
        int minX = chunk.chunkX * Block.ChunkWidth + Block.ChunkWidth / 4,
            minZ = chunk.chunkZ * Block.ChunkWidth + Block.ChunkWidth / 4;
        for (int i = 0; i < countPerChunk; ++i) {
            if (probabilityPercentage >= 100 || rand.Next(100) < probabilityPercentage) {
                // The y value is drawn from [minHeight, maxHeight), so maxHeight itself is
                // excluded.
                int x = minX + rand.Next(Block.ChunkWidth + Block.ChunkWidth / 2),
                    z = minZ + rand.Next(Block.ChunkWidth + Block.ChunkWidth / 2),
                    y = rand.Next(minHeight, maxHeight);
                int size = 1 + rand.Next(3);
                for (int xx = -size; xx <= size; ++xx) {
                    // Note the axes: xx offsets height (y + xx) and yy offsets x. Height layers
                    // below 2 are skipped.
                    if (y + xx >= 2) {
                        // Because |xx| + |zz| + |yy| ≤ size, the vein is an octahedron; size 1
                        // touches 7 blocks.
                        int zHeight = size - UnityEngine.Mathf.Abs(xx);
                        for (int zz = -zHeight; zz <= zHeight; ++zz) {
                            int yHeight = zHeight - UnityEngine.Mathf.Abs(zz);
                            for (int yy = -yHeight; yy <= yHeight; ++yy) {
                                if (MonoInstance<World>.instance.map.GetBlockType(x + yy, y + xx, z + zz) ==
                                    BlockType.Stone)
                                {
                                    MonoInstance<World>.instance.map.SetBlockType(x + yy, y + xx, z + zz,
                                        oreType);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
