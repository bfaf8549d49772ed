/*
 * Scatters a plant block on water surfaces when a chunk is decorated. Each chunk gets
 * countPerChunk attempts, and each attempt passes with a probabilityPercentage percent chance. A
 * passing attempt picks a random column and places the plant only if the top surface there sits on
 * water and the cell is empty.
 */
using System;

public class WaterPlantGenerator : DecorationGenerator
{
    int countPerChunk;
    int plantBlockID;
    int probabilityPercentage;

    public WaterPlantGenerator(int id, int count, int probabilityPercentage)
    {
        this.plantBlockID = id;
        this.countPerChunk = count;
        this.probabilityPercentage = probabilityPercentage;
    }

    public override void Decorate(Chunk chunk, System.Random rand)
    {
        int worldX = chunk.chunkX * Block.ChunkWidth + 1;
        int worldZ = chunk.chunkZ * Block.ChunkWidth + 1;

        for (int i = 0; i < this.countPerChunk; i++)
        {
            // Next(100) returns 0 to 99, so a value of 25 passes for 25 of the 100 outcomes. A
            // value of 0 never passes and 100 always passes.
            if (rand.Next(100) < this.probabilityPercentage)
            {
                // An offset of 0 to 29, plus the +1 above, puts the column 1 to 30 cells past the
                // chunk's origin on each axis.
                int plantX = worldX + rand.Next(30);
                int plantZ = worldZ + rand.Next(30);

                int y = MonoInstance<World>.instance.map.GetPrecipitationHeight(plantX, plantZ);
                // y must lie in [1, 100) so that y - 1 is a valid cell. The block below must be
                // Water and the target cell must have type 0.
                if (y >= 1 && y < 100 &&
                    MonoInstance<World>.instance.map.GetBlockType(plantX, y - 1, plantZ) == BlockType.Water &&
                    (byte)MonoInstance<World>.instance.map.GetBlockType(plantX, y, plantZ) == 0)
                {
                    // Casting through byte keeps only the low 8 bits of the id. For example, 300
                    // becomes 44.
                    MonoInstance<World>.instance.map.SetBlockType(plantX, y, plantZ, (BlockType)(byte)plantBlockID);
                }
            }
        }
    }
}
