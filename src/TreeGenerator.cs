/*
 * Places trees in the voxel world through the shared World map. Decorate makes a number of random
 * attempts per chunk, filtering each by height, ground block and free space; Generate places one
 * tree at a given spot using the world's random source. Both go through CheckValidity and then
 * GenerateTree, which stacks a wood trunk and picks one of four leaf shapes by a percentage roll.
 * Each leaf shape turns only Air cells into Leaves, so trunks and terrain stay. When updateHeight
 * is true, each shape raises the touched chunk's maxPrecipitationHeight to the highest leaf it
 * placed.
 */
using System;
using UnityEngine;

public class TreeGenerator : DecorationGenerator, ITreeGenerator
{
    int size;
    /// <summary>
    /// Trunk heights are drawn with Random.Next(minHeight, maxHeight), so maxHeight itself is never
    /// reached; e.g. 4 and 7 give heights 4, 5 or 6.
    /// </summary>
    int minHeight;
    int maxHeight;
    /// <summary>
    /// Number of placement attempts Decorate makes for each chunk; each attempt still has to pass
    /// the probability roll.
    /// </summary>
    int countPerChunk;
    int probabilityPercentage;		// 树木生成概率   eg.random < 5 则生成, probabilityPercentage为总概率
    public TreeGenerator(int minHeight, int maxHeight, int count, int probabilityPercentage)
    {
        this.minHeight = minHeight;
        this.maxHeight = maxHeight;
        this.countPerChunk = count;
        this.probabilityPercentage = probabilityPercentage;
    }

    /// <summary>
    /// Checks that the trunk column from y to y + height - 1 holds only Air or Sapling. At the top
    /// cell it also needs at least 4 of the neighbours given by the first Directions.Length - 1
    /// entries of Vector3i.Directions to be Air. Returns false at the first failing cell; with
    /// height 0 the loop never runs and it returns true.
    /// </summary>
    bool CheckValidity(int x, int y, int z, int height)
    {
        for (int i = 0; i < height; ++i)
        {
            BlockType bt = MonoInstance<World>.instance.map.GetBlockType(x, y + i, z);
            if (bt != BlockType.Air && bt != BlockType.Sapling)
            {
                return false;
            }

            if (i == height - 1)
            {
                int airCount = 0;
                //检查四周是否也为最后一层
                for (int k = 0; k < Vector3i.Directions.Length - 1; k++)
                {
                    BlockType neighborType = MonoInstance<World>.instance.map.GetBlockType(
                        x + Vector3i.Directions[k].x, y + i + Vector3i.Directions[k].y, z + Vector3i.Directions[k].z);
                    if (neighborType == BlockType.Air)
                    {
                        airCount++;
                    }
                }
                if (airCount < 4)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// For each of countPerChunk attempts, passes a probabilityPercentage-in-100 roll and picks a
    /// column, using its precipitation height as the base y. A tree is planted only when y is in
    /// 1..99, the block below is Dirt or GrassLand, and CheckValidity passes; trees made here use
    /// updateHeight false.
    /// </summary>
    public override void Decorate(Chunk chunk, System.Random rand)
    {
        int realX = chunk.chunkX * Block.ChunkWidth + 8;
        int realZ = chunk.chunkZ * Block.ChunkWidth + 8;

        for (int i = 0; i < countPerChunk; ++i)
        {
            if (rand.Next(100) < probabilityPercentage)
            {
                // Columns fall between realX and realX + 15 (likewise for z), i.e. offsets 8 to 23
                // from chunkX * Block.ChunkWidth.
                int x = realX + rand.Next(16);
                int z = realZ + rand.Next(16);

                int y = MonoInstance<World>.instance.map.GetPrecipitationHeight(x, z);
                // Height is drawn before the base checks, so every attempt that passes the roll
                // uses the same three random values for x, z and height whether it is kept or not.
                int height = rand.Next(minHeight, maxHeight);
                if (y < 1 || y >= 100)
                {
                    continue;
                }
                else
                {
                    BlockType bt = MonoInstance<World>.instance.map.GetBlockType(x, y - 1, z);
                    if (bt != BlockType.Dirt && bt != BlockType.GrassLand)
                    {
                        continue;
                    }
                }

                if (!CheckValidity(x, y, z, height))
                {
                    continue;
                }
                else
                {
                    GenerateTree(x, y, z, height, rand);
                }
            }
        }
    }

    // 龙大乐树，2%概率生成
    void DracaenaTree(int centerX, int centerY, int centerZ, System.Random rand, bool updateHeight)
    {
        // Builds five leaf layers, from one below to three above the top trunk block. Radius is
        // layer + 2, giving squares of radius 1, 2, 3 and 4 for layers -1 to 2 (3x3 up to 9x9), so
        // the crown widens upward. The top layer takes a random radius of 1 or 2 from Next(1, 3).
        for (int layer = -1; layer < 4; ++layer)
        {
            int radius = layer + 2;

            if (layer > 2)
            {
                radius = rand.Next(1, 3);
            }
            for (int offsetX = -radius; offsetX <= radius; ++offsetX)
            {
                for (int offsetZ = -radius; offsetZ <= radius; ++offsetZ)
                {
                    int worldX = centerX + offsetX;
                    int worldY = centerY + layer;
                    int worldZ = centerZ + offsetZ;

                    // Splits world coordinates into chunk index and local offset; the arithmetic
                    // shift and mask also hold for negatives, e.g. worldX = -1 gives chunk -1 and
                    // offset 15. worldY is used directly as the in-chunk height.
                    int x = worldX >> 4;				// chunkX
                    int z = worldZ >> 4;				// chunkZ
                    int dx = worldX & 15;			// offset x in chunk
                    int dy = worldY;				// offset y in chunk
                    int dz = worldZ & 15;			// offset z in chunk
                    Chunk chunk = MonoInstance<World>.instance.map.GetChunk(x, z);
                    BlockType bt = chunk.GetBlockType(dx, dy, dz);

                    // Cells on the outer ring of a layer are skipped with a 1 in 16 chance;
                    // short-circuit evaluation means the roll is only made for edge cells.
                    if ((offsetX == -radius || offsetZ == -radius || offsetX == radius || offsetZ == radius) && rand.Next(16) == 0)
                    {
                        continue;
                    }
                    // Only Air is replaced, so the trunk and any existing blocks inside the crown
                    // remain.
                    if (bt == BlockType.Air)
                    {
                        chunk.SetBlockType(dx, dy, dz, BlockType.Leaves);
                        if (updateHeight && chunk.maxPrecipitationHeight < dy)
                        {
                            chunk.maxPrecipitationHeight = dy;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places a single tree at an exact position, drawing from World.worldRandom. Unlike Decorate,
    /// it does not look at the ground block or the y range. It returns false and changes nothing
    /// when CheckValidity fails; otherwise it builds with updateHeight true so chunk precipitation
    /// heights follow the new leaves.
    /// </summary>
    public bool Generate(int worldX, int worldY, int worldZ)
    {
        System.Random rand = MonoInstance<World>.instance.worldRandom;
        int height = rand.Next(minHeight, maxHeight);

        if (!CheckValidity(worldX, worldY, worldZ, height))
        {
            return false;
        }

        GenerateTree(worldX, worldY, worldZ, height, rand, true);
        return true;
    }

    /// <summary>
    /// Stacks Wood from y to y + height - 1, then rolls 0..99 to choose the crown: 0-1 Dracaena
    /// (2%), 2-7 SmallTree (6%), 8-14 PalmTree (7%), 15-99 OsmanthusTree (85%). Most crowns are
    /// centred on the top trunk block; the palm starts one block above it.
    /// </summary>
    void GenerateTree(int x, int y, int z, int height, System.Random rand, bool updateHeight = false)
    {
        int i;
        for (i = 0; i < height; ++i)
        {
            MonoInstance<World>.instance.map.SetBlockType(x, y + i, z, BlockType.Wood);
        }

        int treeType = rand.Next(100);
        if (treeType < 2)
        {
            y += height - 1;
            DracaenaTree(x, y, z, rand, updateHeight);
        }
        else if (treeType < 8)
        {
            y += height - 1;
            SmallTree(x, y, z, rand, updateHeight);
        }
        else if (treeType < 15)
        {
            y += height;
            PalmTree(x, y, z, rand, updateHeight);
        }
        else
        {
            y += height - 1;
            OsmanthusTree(x, y, z, rand, updateHeight);
        }
    }

    // 金桂
    void OsmanthusTree(int centerX, int centerY, int centerZ, System.Random rand, bool updateHeight)
    {
        // Five layers from one below the top trunk block upward. Radius is 3 - layer, so layers 0
        // to 3 shrink from 7x7 to a single cell. Layer -1 is forced to radius 1 (3x3) instead of
        // 4.
        for (int layer = -1; layer < 4; ++layer)
        {
            int radius = 3 - layer;

            if (layer < 0)
            {
                radius = 1;
            }
            for (int offsetX = -radius; offsetX <= radius; ++offsetX)
            {
                for (int offsetZ = -radius; offsetZ <= radius; ++offsetZ)
                {
                    int worldX = centerX + offsetX;
                    int worldY = centerY + layer;
                    int worldZ = centerZ + offsetZ;

                    int x = worldX >> 4;
                    int z = worldZ >> 4;
                    int dx = worldX & 15;
                    int dy = worldY;
                    int dz = worldZ & 15;
                    Chunk chunk = MonoInstance<World>.instance.map.GetChunk(x, z);
                    BlockType bt = chunk.GetBlockType(dx, dy, dz);

                    // With radius 0 the only offset equals both -radius and radius, so the single
                    // top leaf is also dropped with a 1 in 16 chance.
                    if ((offsetX == -radius || offsetZ == -radius || offsetX == radius || offsetZ == radius) && rand.Next(16) == 0)
                    {
                        continue;
                    }
                    if (bt == BlockType.Air)
                    {
                        chunk.SetBlockType(dx, dy, dz, BlockType.Leaves);
                        if (updateHeight && chunk.maxPrecipitationHeight < dy)
                        {
                            chunk.maxPrecipitationHeight = dy;
                        }
                    }
                }
            }
        }
    }

    // 椰子
    void PalmTree(int centerX, int centerY, int centerZ, System.Random rand, bool updateHeight)
    {
        // First pass: on rows centerY to centerY + 2, places one leaf along each diagonal
        // direction at distance i. On row 0 every direction lands on the centre cell, which is set
        // once because later ones find it no longer Air.
        for (int i = 0; i < 3; ++i)
        {
            int delX;
            int delZ;
            int x;
            int y;
            int z;
            int chunkX;
            int chunkZ;
            int dx;
            int dy;
            int dz;

            // 向下的一排
            int down = i;
            for (int j = 0; j < Vector2i.DiagonalDirections.Length; j++)
            {
                delX = Vector2i.DiagonalDirections[j].x * down;
                delZ = Vector2i.DiagonalDirections[j].z * down;
                x = centerX + delX;
                y = centerY + i;
                z = centerZ + delZ;
                chunkX = x >> 4;
                chunkZ = z >> 4;
                dx = x & 15;
                dy = y;
                dz = z & 15;

                Chunk chunk = MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ);
                BlockType bt = chunk.GetBlockType(dx, dy, dz);
                if (bt == BlockType.Air)
                {
                    chunk.SetBlockType(dx, dy, dz, BlockType.Leaves);
                    if (updateHeight && chunk.maxPrecipitationHeight < dy)
                    {
                        chunk.maxPrecipitationHeight = dy;
                    }
                }
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            // Second pass: distances 4, 3 and 2 on rows centerY to centerY + 2, so the fronds
            // reach farthest on the lowest row.
            int down = 4 - i;

            for (int j = 0; j < Vector2i.DiagonalDirections.Length; j++)
            {
                int delX;
                int delZ;
                int x;
                int y;
                int z;
                int chunkX;
                int chunkZ;
                int dx;
                int dy;
                int dz;

                // 向下的两排
                delX = Vector2i.DiagonalDirections[j].x * down;
                delZ = Vector2i.DiagonalDirections[j].z * down;
                // Pulls the z offset by one step: negative values rise by one, and zero or
                // positive ones drop by one. E.g. direction z = 1 at distance 4 gives 3 and z = -1
                // gives -3, while x keeps the full distance.
                if (delZ < 0) delZ++;
                else delZ -= 1;
                x = centerX + delX;
                y = centerY + i;
                z = centerZ + delZ;
                chunkX = x >> 4;
                chunkZ = z >> 4;
                dx = x & 15;
                dy = y;
                dz = z & 15;

                Chunk chunk = MonoInstance<World>.instance.map.GetChunk(chunkX, chunkZ);
                BlockType bt = chunk.GetBlockType(dx, dy, dz);

                if (bt == BlockType.Air)
                {
                    chunk.SetBlockType(dx, dy, dz, BlockType.Leaves);
                    if (updateHeight && chunk.maxPrecipitationHeight < dy)
                    {
                        chunk.maxPrecipitationHeight = dy;
                    }
                }
            }
        }
    }

    // 蜡梅
    void SmallTree(int centerX, int centerY, int centerZ, System.Random rand, bool updateHeight)
    {
        // Three 3x3 layers, from one below to one above the top trunk block; the centre of layer 0
        // is the top trunk block and stays Wood. Edge cells are dropped with a 1 in 32 chance,
        // half as often as in the Dracaena and Osmanthus crowns.
        for (int layer = -1; layer < 2; ++layer)
        {
            int radius = 1;
            for (int offsetX = -radius; offsetX <= radius; ++offsetX)
            {
                for (int offsetZ = -radius; offsetZ <= radius; ++offsetZ)
                {
                    int worldX = centerX + offsetX;
                    int worldY = centerY + layer;
                    int worldZ = centerZ + offsetZ;

                    int x = worldX >> 4;
                    int z = worldZ >> 4;
                    int dx = worldX & 15;
                    int dy = worldY;
                    int dz = worldZ & 15;
                    Chunk chunk = MonoInstance<World>.instance.map.GetChunk(x, z);
                    BlockType bt = chunk.GetBlockType(dx, dy, dz);  // only if air
                    if ((offsetX == -radius || offsetZ == -radius || offsetX == radius || offsetZ == radius) && rand.Next(32) == 0)
                    {
                        continue;
                    }
                    if (bt == BlockType.Air)
                    {
                        chunk.SetBlockType(dx, dy, dz, BlockType.Leaves);
                        if (updateHeight && chunk.maxPrecipitationHeight < dy)
                        {
                            chunk.maxPrecipitationHeight = dy;
                        }
                    }
                }
            }
        }
    }
}
