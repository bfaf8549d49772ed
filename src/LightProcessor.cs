/*
 * Keeps two light levels per block, block light from emitters and sky light from above, in the
 * high and low 4 bits of chunk.lights bytes. LightChunks and GenLight rebuild heightmaps, fill
 * each column's sky light from the top, seed emitters, then flood block light through the map and
 * side sky light within the chunk; SpreadExtBoundarySkyLight carries sky light over chunk edges.
 * The Recalculate* methods raise a level by flooding outward, or lower it by zeroing the cells it
 * lit and refilling them from their neighbours. referedBlockList and isSetChunkLightDirt are
 * shared, so operations on one instance must not overlap.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Spreading works with indices into shadesOfLight rather than levels: with 16 shades index i is
/// level 15 - i, and each step away from a source adds one to the index, so light fades one level
/// per block.
/// </summary>
public class LightProcessor {
    /// <summary>
    /// The field initialiser has already set numberOfLightShades to 16 here, so the level table is
    /// built for 16 shades before any lighting call.
    /// </summary>
    public LightProcessor(IBatchProcessor<Chunk> batchProcessor, Map worldData) {
        this.m_BatchProcessor = batchProcessor;
        this.map = worldData;
        this.SetShadesOfLight(this.numberOfLightShades);
    }

    /// <summary>
    /// Collects into referedBlockList the cells that took their block light from (x, y, z),
    /// starting from the level stored there, so it must run before that level is overwritten.
    /// </summary>
    private void FindReferedBlocks(int x, int y, int z) {
        this.referedBlockList.Clear();
        byte blockLight = this.map.GetBlockLight(x, y, z);
        this.FindReferedBlocksRecursive(x - 1, y, z, blockLight);
        this.FindReferedBlocksRecursive(x + 1, y, z, blockLight);
        this.FindReferedBlocksRecursive(x, y, z + 1, blockLight);
        this.FindReferedBlocksRecursive(x, y, z - 1, blockLight);
        this.FindReferedBlocksRecursive(x, y + 1, z, blockLight);
        this.FindReferedBlocksRecursive(x, y - 1, z, blockLight);
    }

    /// <summary>
    /// A neighbour matches only at exactly light - 1 and is zeroed at once; since recursion
    /// continues only from levels of 2 or more, it always looks for 1 or more and never matches a
    /// zeroed cell twice. Example: removing a torch at 15 collects the 14s beside it, the 13s
    /// beside those, and so on down to 1s, which are collected but not expanded.
    /// </summary>
    private void FindReferedBlocksRecursive(int x, int y, int z, byte light) {
        if (this.map.IsBlockExist(x, y, z)) {
            // Arithmetic shift and mask split world coordinates into chunk and local parts,
            // negatives included: x = -1 gives chunk -1, local 15.
            int chunkX = x >> 4;
            int chunkZ = z >> 4;
            int blockX = x & 15;
            int blockZ = z & 15;
            int blockY = y;
            byte blockLight = this.map.GetChunk(chunkX, chunkZ).GetBlockLight(blockX, blockY, blockZ);
            if ((int)light - (int)blockLight == 1) {
                this.referedBlockList.Add(new Vector3i(x, y, z));
                this.map.SetBlockLight(x, y, z, 0);
                if (blockLight > 1) {
                    this.FindReferedBlocksRecursive(x - 1, y, z, blockLight);
                    this.FindReferedBlocksRecursive(x + 1, y, z, blockLight);
                    this.FindReferedBlocksRecursive(x, y, z + 1, blockLight);
                    this.FindReferedBlocksRecursive(x, y, z - 1, blockLight);
                    this.FindReferedBlocksRecursive(x, y + 1, z, blockLight);
                    this.FindReferedBlocksRecursive(x, y - 1, z, blockLight);
                }
            }
        }
    }

    /// <summary>
    /// Unlike FindReferedBlocks, the origin itself is appended last, so the refill loop in
    /// RecalculateSkyLightAround zeroes it again after lightTo is written and its final level comes
    /// from its neighbours.
    /// </summary>
    private void FindSkyLightReferedBlocks(int x, int y, int z) {
        this.referedBlockList.Clear();
        byte skyLight = this.map.GetSkyLight(x, y, z);
        this.FindSkyLightReferedBlocksRecursive(x - 1, y, z, skyLight);
        this.FindSkyLightReferedBlocksRecursive(x + 1, y, z, skyLight);
        this.FindSkyLightReferedBlocksRecursive(x, y, z + 1, skyLight);
        this.FindSkyLightReferedBlocksRecursive(x, y, z - 1, skyLight);
        this.FindSkyLightReferedBlocksRecursive(x, y + 1, z, skyLight);
        this.FindSkyLightReferedBlocksRecursive(x, y - 1, z, skyLight);
        this.referedBlockList.Add(new Vector3i(x, y, z));
    }

    private void FindSkyLightReferedBlocksRecursive(int x, int y, int z, byte light) {
        if (this.map.IsBlockExist(x, y, z)) {
            int chunkX = x >> 4;
            int chunkZ = z >> 4;
            int blockX = x & 15;
            int blockZ = z & 15;
            int blockY = y;
            byte skyLight = this.map.GetChunk(chunkX, chunkZ).GetSkyLight(blockX, blockY, blockZ);
            if ((int)light - (int)skyLight == 1) {
                this.referedBlockList.Add(new Vector3i(x, y, z));
                this.map.SetSkyLight(x, y, z, 0);
                if (skyLight > 1) {
                    this.FindSkyLightReferedBlocksRecursive(x - 1, y, z, skyLight);
                    this.FindSkyLightReferedBlocksRecursive(x + 1, y, z, skyLight);
                    this.FindSkyLightReferedBlocksRecursive(x, y, z + 1, skyLight);
                    this.FindSkyLightReferedBlocksRecursive(x, y, z - 1, skyLight);
                    this.FindSkyLightReferedBlocksRecursive(x, y + 1, z, skyLight);
                    this.FindSkyLightReferedBlocksRecursive(x, y - 1, z, skyLight);
                }
            }
        }
    }

    /// <summary>
    /// Every chunk's heightmap is rebuilt before any chunk is lit.
    /// </summary>
    private void FixChunksHeightmap(List<Chunk> chunks) {
        for (int i = 0; i < chunks.Count; i++) {
            this.FixHeightMap(chunks[i]);
        }
    }

    /// <summary>
    /// For each column, scans from the top: the first block that is neither Air nor AirWall sets
    /// precipitationHeightMap to its y + 1 and raises maxPrecipitationHeight to its y; the scan
    /// goes on down to the first block that renders as a normal block or is Water, whose y becomes
    /// heightMap. Example: a non-normal, non-water block at 65 over a normal block at 64 gives
    /// precipitation 66 and heightMap 64. A column without such a block keeps its old heightMap.
    /// </summary>
    private void FixHeightMap(Chunk chunk) {
        for (int i = 0; i < this.map.chunkBlockCountX; i++) {
            // Starting at x * 2048 - 1 and adding one per z makes index x * 2048 + z; adding y *
            // 16 then addresses the block in the x, y, z layout.
            int index = i * 128 * 16;
            index--;
            for (int j = 0; j < this.map.chunkBlockCountZ; j++) {
                index++;
                bool foundTop = false;
                int columnIndex = i * 16 + j;
                for (int k = this.map.maxHeight - 1; k >= 0; k--) {
                    int blockIndex = index + k * 16;
                    BlockType blockType = (BlockType)chunk.blockIds[blockIndex];
                    if (!foundTop && blockType != BlockType.Air && blockType != BlockType.AirWall) {
                        chunk.precipitationHeightMap[columnIndex] = k + 1;
                        if (chunk.maxPrecipitationHeight < k) {
                            chunk.maxPrecipitationHeight = k;
                        }
                        foundTop = true;
                    }
                    if (Block.blocks[(int)blockType].blockProperty.renderAsNormalBlock ||
                        blockType == BlockType.Water) {
                        chunk.heightMap[columnIndex] = k;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lights are not cleared here, unlike LightChunks, and spreading only raises levels, so any
    /// brighter value already stored stays.
    /// </summary>
    public void GenLight(Chunk chunk) {
        this.FixHeightMap(chunk);
        this.LightChunk(chunk);
    }

    /// <summary>
    /// A missing column counts as height 0, so an absent neighbour never causes side lighting.
    /// </summary>
    private int GetHeight(int xWorld, int zWorld) {
        if (!this.map.IsBlockExist(xWorld, 0, zWorld)) {
            return 0;
        }
        return this.map.GetChunk(xWorld >> 4, zWorld >> 4).GetHeight(xWorld & 15, zWorld & 15);
    }

    /// <summary>
    /// Neighbours outside the chunk count as 0, so the in-chunk pass lights only sides facing
    /// taller columns of the same chunk.
    /// </summary>
    private int GetHeightInChunk(Chunk chunk, int x, int z) {
        if (x >= 0 && x < this.map.chunkBlockCountX && z >= 0 && z < this.map.chunkBlockCountZ) {
            return chunk.GetHeight(x, z);
        }
        return 0;
    }

    /// <summary>
    /// Runs the column sky pass, seeds emitters, then for each column adds side sky light from
    /// taller in-chunk neighbours and spreads block light from each emitter at y 0 to 126. Emitters
    /// above heightMap + 1, which SetBlockLightInChunk did not seed, still spread here.
    /// </summary>
    private void LightChunk(Chunk chunk) {
        this.SetSkyLightInChunk(chunk);
        this.SetBlockLightInChunk(chunk);
        int baseX = chunk.chunkX << 4;
        int baseZ = chunk.chunkZ << 4;
        for (int i = 0; i < this.map.chunkBlockCountX; i++) {
            int columnIndex = i * 128 * 16;
            columnIndex--;
            int worldX = baseX + i;
            for (int j = 0; j < this.map.chunkBlockCountZ; j++) {
                columnIndex++;
                int worldZ = baseZ + j;
                this.LightNeighborHeightInChunk(chunk, i, j);
                for (int k = 0; k < 127; k++) {
                    int index = columnIndex + k * 16;
                    BlockType blockType = (BlockType)chunk.blockIds[index];
                    switch (blockType) {
                        case BlockType.Torch:
                        case BlockType.Fire:
                        case BlockType.Lamp:
                            // Index 1 gives the six neighbours level 14, one below the 15 seeded
                            // on the torch; LightFlower uses 5, giving 10 beside its seeded 11.
                            this.SpreadBlockLightAround(worldX, k, worldZ, 1);
                            continue;
                        case BlockType.LightFlower:
                            this.SpreadBlockLightAround(worldX, k, worldZ, 5);
                            continue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// All heightmaps are fixed and all light bytes cleared before any chunk is lit, because block
    /// light spreads through the map into neighbouring chunks; clearing a chunk after a neighbour
    /// had lit into it would erase that light.
    /// </summary>
    public void LightChunks(List<Chunk> chunks) {
        this.FixChunksHeightmap(chunks);
        for (int i = 0; i < chunks.Count; i++) {
            Array.Clear(chunks[i].lights, 0, chunks[i].lights.Length);
        }
        // With multithreading on, the batch processor runs LightChunk over the list instead of the
        // loop below. Block light spreads through the map into chunks that other workers light,
        // so the workers take their chunks one at a time.
        if (World.isUseMultiThread) {
            this.m_BatchProcessor.Process(chunks, chunk => { lock (this.map) { this.LightChunk(chunk); } }, true);
            return;
        }
        for (int j = 0; j < chunks.Count; j++) {
            this.LightChunk(chunks[j]);
        }
    }

    /// <summary>
    /// For every y from the column's height + 1 up to the tallest of its four neighbours, spreads
    /// level 14 into the six cells around it through the map. Example: height 60 beside a neighbour
    /// of 64 spreads from y 61 to 64.
    /// </summary>
    private void LightNeighborHeight(int xWorld, int zWorld) {
        int height = this.GetHeight(xWorld, zWorld);
        int heightLeft = this.GetHeight(xWorld - 1, zWorld);
        int heightRight = this.GetHeight(xWorld + 1, zWorld);
        int heightBack = this.GetHeight(xWorld, zWorld - 1);
        int heightFront = this.GetHeight(xWorld, zWorld + 1);
        int maxNeighborHeight = heightLeft;
        if (maxNeighborHeight < heightRight) {
            maxNeighborHeight = heightRight;
        }
        if (maxNeighborHeight < heightBack) {
            maxNeighborHeight = heightBack;
        }
        if (maxNeighborHeight < heightFront) {
            maxNeighborHeight = heightFront;
        }
        if (height < maxNeighborHeight) {
            for (int i = height + 1; i <= maxNeighborHeight; i++) {
                this.SpreadSkyLightAround(xWorld, i, zWorld, 1);
            }
        }
    }

    /// <summary>
    /// Same rule as LightNeighborHeight, but heights and spreading stay inside this chunk, so it
    /// never writes to another chunk.
    /// </summary>
    private void LightNeighborHeightInChunk(Chunk chunk, int x, int z) {
        int height = chunk.GetHeight(x, z);
        int heightLeft = this.GetHeightInChunk(chunk, x - 1, z);
        int heightRight = this.GetHeightInChunk(chunk, x + 1, z);
        int heightBack = this.GetHeightInChunk(chunk, x, z - 1);
        int heightFront = this.GetHeightInChunk(chunk, x, z + 1);
        int maxNeighborHeight = heightLeft;
        if (maxNeighborHeight < heightRight) {
            maxNeighborHeight = heightRight;
        }
        if (maxNeighborHeight < heightBack) {
            maxNeighborHeight = heightBack;
        }
        if (maxNeighborHeight < heightFront) {
            maxNeighborHeight = heightFront;
        }
        if (height < maxNeighborHeight) {
            for (int i = height + 1; i <= maxNeighborHeight; i++) {
                this.SpreadSkyLightAroundInChunk(chunk, x, i, z, 1);
            }
        }
    }

    /// <summary>
    /// For a column on the chunk edge, starts at its precipitation height (1 when that is 0) and,
    /// up to the tallest world neighbour, re-spreads each cell's own sky light through the map.
    /// lightIndex = 16 - sky light is one step darker than the cell: sky 15 gives index 1, level 14
    /// next door; sky 0 gives 16 and is skipped.
    /// </summary>
    private void LightNeighborInHeight(Chunk chunk, int localX, int localZ) {
        int xWorld = (chunk.chunkX << 4) + localX;
        int zWorld = (chunk.chunkZ << 4) + localZ;
        int startHeight = chunk.precipitationHeightMap[localX * 16 + localZ] - 1;
        if (startHeight < 0) {
            startHeight = 0;
        }
        int heightLeft = this.GetHeight(xWorld - 1, zWorld);
        int heightRight = this.GetHeight(xWorld + 1, zWorld);
        int heightBack = this.GetHeight(xWorld, zWorld - 1);
        int heightFront = this.GetHeight(xWorld, zWorld + 1);
        int maxNeighborHeight = heightLeft;
        if (maxNeighborHeight < heightRight) {
            maxNeighborHeight = heightRight;
        }
        if (maxNeighborHeight < heightBack) {
            maxNeighborHeight = heightBack;
        }
        if (maxNeighborHeight < heightFront) {
            maxNeighborHeight = heightFront;
        }
        for (int i = startHeight + 1; i <= maxNeighborHeight; i++) {
            int lightIndex = this.numberOfLightShades - (int)chunk.GetSkyLight(localX, i, localZ);
            if (lightIndex < this.numberOfLightShades) {
                this.SpreadSkyLightAround(xWorld, i, zWorld, lightIndex);
            }
        }
    }

    /// <summary>
    /// Refreshes one cell from its surroundings. When its level is above 1, the four-argument call
    /// gets the level already stored and changes nothing; in both branches the update comes from
    /// re-spreading the current light of the six neighbours, which raises this cell and any others
    /// darker than a neighbour allows, flagging touched chunks isLightDirt.
    /// </summary>
    public void RecalculateBlockLightAround(int x, int y, int z) {
        byte blockLight = this.map.GetBlockLight(x, y, z);
        bool canSpread = true;
        if (blockLight <= 1) {
            canSpread = false;
        }
        if (canSpread) {
            this.RecalculateBlockLightAround(x, y, z, blockLight);
            this.isSetChunkLightDirt = true;
            this.RecalculateBlockLightAroundRecursive(x - 1, y, z);
            this.RecalculateBlockLightAroundRecursive(x + 1, y, z);
            this.RecalculateBlockLightAroundRecursive(x, y, z + 1);
            this.RecalculateBlockLightAroundRecursive(x, y, z - 1);
            this.RecalculateBlockLightAroundRecursive(x, y + 1, z);
            this.RecalculateBlockLightAroundRecursive(x, y - 1, z);
            this.isSetChunkLightDirt = false;
            return;
        }
        this.map.SetBlockLight(x, y, z, blockLight);
        this.isSetChunkLightDirt = true;
        this.RecalculateBlockLightAroundRecursive(x - 1, y, z);
        this.RecalculateBlockLightAroundRecursive(x + 1, y, z);
        this.RecalculateBlockLightAroundRecursive(x, y, z + 1);
        this.RecalculateBlockLightAroundRecursive(x, y, z - 1);
        this.RecalculateBlockLightAroundRecursive(x, y + 1, z);
        this.RecalculateBlockLightAroundRecursive(x, y - 1, z);
        this.isSetChunkLightDirt = false;
    }

    /// <summary>
    /// Raising writes lightTo and floods outward. Lowering first collects the cells lit from the
    /// old level, then writes lightTo, then zeroes each collected cell, passes it to
    /// map.MarkBlockLightDirt and re-spreads its neighbours' light so light not collected refills
    /// the dark area. Example: a torch cell set from 15 to 0 loses its 14s, 13s and so on, which
    /// return only where other lights reach.
    /// </summary>
    public void RecalculateBlockLightAround(int x, int y, int z, byte lightTo) {
        byte blockLight = this.map.GetBlockLight(x, y, z);
        if (blockLight != lightTo) {
            if (blockLight < lightTo) {
                this.map.SetBlockLight(x, y, z, lightTo);
                this.isSetChunkLightDirt = true;
                this.RecalculateBlockLightAroundRecursive(x, y, z);
                this.isSetChunkLightDirt = false;
                return;
            }
            this.FindReferedBlocks(x, y, z);
            this.map.SetBlockLight(x, y, z, lightTo);
            this.isSetChunkLightDirt = true;
            for (int i = 0; i < this.referedBlockList.Count; i++) {
                // x, y and z are reused for the collected cells; the original cell is not needed
                // after this point.
                x = this.referedBlockList[i].x;
                y = this.referedBlockList[i].y;
                z = this.referedBlockList[i].z;
                this.map.SetBlockLight(x, y, z, 0);
                this.map.MarkBlockLightDirt(x, y, z);
                this.RecalculateBlockLightAroundRecursive(x - 1, y, z);
                this.RecalculateBlockLightAroundRecursive(x + 1, y, z);
                this.RecalculateBlockLightAroundRecursive(x, y, z + 1);
                this.RecalculateBlockLightAroundRecursive(x, y, z - 1);
                this.RecalculateBlockLightAroundRecursive(x, y + 1, z);
                this.RecalculateBlockLightAroundRecursive(x, y - 1, z);
            }
            this.isSetChunkLightDirt = false;
        }
    }

    /// <summary>
    /// N - level - 1 is the index of the cell's own level, so neighbours receive one level less:
    /// level 10 gives index 5, and they get index 6, level 9. Zero cells spread nothing.
    /// </summary>
    private void RecalculateBlockLightAroundRecursive(int x, int y, int z) {
        byte blockLight = this.map.GetBlockLight(x, y, z);
        if (blockLight != 0) {
            int lightIndex = this.numberOfLightShades - (int)blockLight - 1;
            if (lightIndex < this.numberOfLightShades - 1) {
                this.SpreadBlockLightAround(x, y, z, lightIndex + 1);
            }
        }
    }

    /// <summary>
    /// A cell above the column's map height is taken as full sky light, so a cell newly open to the
    /// sky is raised to full through the four-argument call and then flooded; otherwise the steps
    /// match RecalculateBlockLightAround.
    /// </summary>
    public void RecalculateSkyLightAround(int x, int y, int z) {
        byte skyLight = this.map.GetSkyLight(x, y, z);
        if (this.map.GetHeight(x, z) < y) {
            skyLight = this.shadesOfLight[0];
        }
        bool canSpread = true;
        if (skyLight <= 1) {
            canSpread = false;
        }
        if (canSpread) {
            this.RecalculateSkyLightAround(x, y, z, skyLight);
            this.isSetChunkLightDirt = true;
            this.RecalculateSkyLightAroundRecursive(x - 1, y, z);
            this.RecalculateSkyLightAroundRecursive(x + 1, y, z);
            this.RecalculateSkyLightAroundRecursive(x, y, z + 1);
            this.RecalculateSkyLightAroundRecursive(x, y, z - 1);
            this.RecalculateSkyLightAroundRecursive(x, y + 1, z);
            this.RecalculateSkyLightAroundRecursive(x, y - 1, z);
            this.isSetChunkLightDirt = false;
            return;
        }
        this.map.SetSkyLight(x, y, z, skyLight);
        this.isSetChunkLightDirt = true;
        this.RecalculateSkyLightAroundRecursive(x - 1, y, z);
        this.RecalculateSkyLightAroundRecursive(x + 1, y, z);
        this.RecalculateSkyLightAroundRecursive(x, y, z + 1);
        this.RecalculateSkyLightAroundRecursive(x, y, z - 1);
        this.RecalculateSkyLightAroundRecursive(x, y + 1, z);
        this.RecalculateSkyLightAroundRecursive(x, y - 1, z);
        this.isSetChunkLightDirt = false;
    }

    /// <summary>
    /// Same raise-or-collect-and-refill steps as the block light version, applied to sky light.
    /// </summary>
    public void RecalculateSkyLightAround(int x, int y, int z, byte lightTo) {
        byte skyLight = this.map.GetSkyLight(x, y, z);
        if (skyLight != lightTo) {
            if (skyLight < lightTo) {
                this.map.SetSkyLight(x, y, z, lightTo);
                this.isSetChunkLightDirt = true;
                this.RecalculateSkyLightAroundRecursive(x, y, z);
                this.isSetChunkLightDirt = false;
                return;
            }
            this.FindSkyLightReferedBlocks(x, y, z);
            this.map.SetSkyLight(x, y, z, lightTo);
            this.isSetChunkLightDirt = true;
            for (int i = 0; i < this.referedBlockList.Count; i++) {
                x = this.referedBlockList[i].x;
                y = this.referedBlockList[i].y;
                z = this.referedBlockList[i].z;
                this.map.SetSkyLight(x, y, z, 0);
                this.map.MarkBlockLightDirt(x, y, z);
                this.RecalculateSkyLightAroundRecursive(x - 1, y, z);
                this.RecalculateSkyLightAroundRecursive(x + 1, y, z);
                this.RecalculateSkyLightAroundRecursive(x, y, z + 1);
                this.RecalculateSkyLightAroundRecursive(x, y, z - 1);
                this.RecalculateSkyLightAroundRecursive(x, y + 1, z);
                this.RecalculateSkyLightAroundRecursive(x, y - 1, z);
            }
            this.isSetChunkLightDirt = false;
        }
    }

    /// <summary>
    /// Darkens the cells between the old and new column top by lowering each to 0: originHeight 64
    /// and newHeight 66 handle y 66 and 65. Cells already at 0 are skipped by the equality check.
    /// </summary>
    public void RecalculateSkyLightAroundOnTop(int x, int z, int originHeight, int newHeight) {
        for (int i = newHeight; i > originHeight; i--) {
            this.RecalculateSkyLightAround(x, i, z, 0);
        }
    }

    /// <summary>
    /// Same index step as RecalculateBlockLightAroundRecursive: sky 15 gives index 0, so neighbours
    /// get 14.
    /// </summary>
    private void RecalculateSkyLightAroundRecursive(int x, int y, int z) {
        byte skyLight = this.map.GetSkyLight(x, y, z);
        if (skyLight != 0) {
            int lightIndex = this.numberOfLightShades - (int)skyLight - 1;
            if (lightIndex < this.numberOfLightShades - 1) {
                this.SpreadSkyLightAround(x, y, z, lightIndex + 1);
            }
        }
    }

    /// <summary>
    /// Seeds emitters at or below heightMap + 1 of their column with level 15 for Torch, Fire and
    /// Lamp or 11 for LightFlower in the high 4 bits, keeping sky light in the low 4. Example: byte
    /// 0x0F with a torch becomes (0x0F &amp; 15) | (15 &lt;&lt; 4) = 0xFF.
    /// </summary>
    private void SetBlockLightInChunk(Chunk chunk) {
        for (int i = 0; i < this.map.chunkBlockCountX; i++) {
            int columnIndex = i * 128 * 16;
            columnIndex--;
            for (int j = 0; j < this.map.chunkBlockCountZ; j++) {
                columnIndex++;
                for (int k = this.map.maxHeight - 1; k >= 0; k--) {
                    if (k > chunk.heightMap[i * 16 + j] + 1) {
                        continue;
                    }
                    int blockIndex = columnIndex + k * 16;
                    BlockType blockType = (BlockType)chunk.blockIds[blockIndex];
                    switch (blockType) {
                        case BlockType.Torch:
                        case BlockType.Fire:
                        case BlockType.Lamp:
                            {
                                byte light = chunk.lights[blockIndex];
                                byte shade = this.shadesOfLight[0];
                                light = (byte)(light & 15);
                                shade = (byte)(shade << 4);
                                chunk.lights[blockIndex] = (byte)(light | shade);
                                break;
                            }
                        case BlockType.LightFlower:
                            {
                                byte light = chunk.lights[blockIndex];
                                byte shade = this.shadesOfLight[4];
                                light = (byte)(light & 15);
                                shade = (byte)(shade << 4);
                                chunk.lights[blockIndex] = (byte)(light | shade);
                                break;
                            }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Index i holds level count - i - 1: 16 shades give 15, 14, down to 0.
    /// </summary>
    private void SetShadesOfLight(int numberOfShadesOfLight) {
        this.shadesOfLight = new byte[numberOfShadesOfLight];
        for (int i = 0; i < numberOfShadesOfLight; i++) {
            this.shadesOfLight[i] = (byte)(numberOfShadesOfLight - i - 1);
        }
        this.numberOfLightShades = numberOfShadesOfLight;
    }

    /// <summary>
    /// Writes the low 4 bits, keeping block light. Cells at or above precipitation height get full
    /// light. Below, non-solid cells keep full light until the first Water; from there each further
    /// non-solid cell is 2 darker and 0 once dimming reaches 14, giving 13, 11, 9, 7, 5, 3, 1, 0,
    /// 0. The first solid cell ends the open stretch; cells below it keep their old value, 0 after
    /// LightChunks clears them.
    /// </summary>
    private void SetSkyLightInChunk(Chunk chunk) {
        byte fullLight = this.shadesOfLight[0];
        for (int i = 0; i < this.map.chunkBlockCountX; i++) {
            int columnIndex = i * 128 * 16;
            columnIndex--;
            for (int j = 0; j < this.map.chunkBlockCountZ; j++) {
                columnIndex++;
                byte dimming = 0;
                bool inWater = false;
                bool isOpen = true;
                int k;
                for (k = this.map.maxHeight - 1; k >= 0; k--) {
                    int blockIndex = columnIndex + k * 16;
                    // k > precipitation - 1 means k is at least the precipitation height: with 66,
                    // y 66 and up get full light.
                    if (k > chunk.precipitationHeightMap[i * 16 + j] - 1) {
                        byte light = chunk.lights[blockIndex];
                        light = (byte)(light & 240);
                        chunk.lights[blockIndex] = (byte)(light | fullLight);
                    } else {
                        BlockType blockType = (BlockType)chunk.blockIds[blockIndex];
                        if (isOpen && !Block.IsSolid(blockType)) {
                            if (blockType == BlockType.Water) {
                                inWater = true;
                            }
                            if (inWater && dimming < (byte)(this.numberOfLightShades - 2)) {
                                dimming += 2;
                            } else if (inWater) {
                                dimming = (byte)(this.numberOfLightShades - 1);
                            }
                            byte light = chunk.lights[blockIndex];
                            light = (byte)(light & 240);
                            chunk.lights[blockIndex] = (byte)(light | (byte)((int)fullLight - (int)dimming));
                        } else {
                            isOpen = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The given index goes to the six neighbours; the cell itself is not written.
    /// </summary>
    private void SpreadBlockLightAround(int x, int y, int z, int lightIndex) {
        this.SpreadBlockLightRecursive(x - 1, y, z, lightIndex);
        this.SpreadBlockLightRecursive(x + 1, y, z, lightIndex);
        this.SpreadBlockLightRecursive(x, y, z + 1, lightIndex);
        this.SpreadBlockLightRecursive(x, y, z - 1, lightIndex);
        this.SpreadBlockLightRecursive(x, y + 1, z, lightIndex);
        this.SpreadBlockLightRecursive(x, y - 1, z, lightIndex);
    }

    /// <summary>
    /// Depth-first flood fill: a cell is written only when darker than the incoming level, so every
    /// write raises a bounded level and the recursion ends, though a cell can be rewritten when a
    /// brighter path arrives later. Cells that render as normal blocks stop the light. Index 15 is
    /// level 0, which never passes the darker test, so the last level written is 1.
    /// </summary>
    private void SpreadBlockLightRecursive(int x, int y, int z, int lightIndex) {
        if (this.map.IsBlockExist(x, y, z)) {
            int chunkX = x >> 4;
            int chunkZ = z >> 4;
            int blockX = x & 15;
            int blockZ = z & 15;
            int blockY = y;
            Chunk chunk = this.map.GetChunk(chunkX, chunkZ);
            if (chunk.GetBlock(blockX, blockY, blockZ).RenderAsNormalBlock()) {
                return;
            }
            byte shade = this.shadesOfLight[lightIndex];
            if (chunk.GetBlockLight(blockX, blockY, blockZ) < shade) {
                // Only recalculations set this flag; full chunk lighting leaves chunks unflagged.
                if (this.isSetChunkLightDirt) {
                    chunk.isLightDirt = true;
                }
                chunk.SetBlockLight(blockX, blockY, blockZ, shade);
                int nextIndex = lightIndex + 1;
                if (nextIndex < this.numberOfLightShades) {
                    this.SpreadBlockLightRecursive(x - 1, y, z, nextIndex);
                    this.SpreadBlockLightRecursive(x + 1, y, z, nextIndex);
                    this.SpreadBlockLightRecursive(x, y, z + 1, nextIndex);
                    this.SpreadBlockLightRecursive(x, y, z - 1, nextIndex);
                    this.SpreadBlockLightRecursive(x, y + 1, z, nextIndex);
                    this.SpreadBlockLightRecursive(x, y - 1, z, nextIndex);
                }
            }
        }
    }

    public void SpreadExtBoundarySkyLight(List<Chunk> chunks) {
        for (int i = 0; i < chunks.Count; i++) {
            this.SpreadExtBoundarySkyLight(chunks[i]);
        }
    }

    /// <summary>
    /// Carries sky light across chunk edges through world lookups, which LightChunk's in-chunk pass
    /// does not do. Edge columns are those at local 0 and 15; the corners run first and again
    /// inside the two loops.
    /// </summary>
    public void SpreadExtBoundarySkyLight(Chunk chunk) {
        this.LightNeighborInHeight(chunk, 0, 0);
        this.LightNeighborInHeight(chunk, 15, 0);
        this.LightNeighborInHeight(chunk, 0, 15);
        this.LightNeighborInHeight(chunk, 15, 15);
        for (int i = 0; i < this.map.chunkBlockCountX; i++) {
            this.LightNeighborInHeight(chunk, i, 0);
            this.LightNeighborInHeight(chunk, i, 15);
        }
        for (int j = 0; j < this.map.chunkBlockCountZ; j++) {
            this.LightNeighborInHeight(chunk, 0, j);
            this.LightNeighborInHeight(chunk, 15, j);
        }
    }

    private void SpreadSkyLightAround(int x, int y, int z, int lightIndex) {
        this.SpreadSkyLightRecursive(x - 1, y, z, lightIndex);
        this.SpreadSkyLightRecursive(x + 1, y, z, lightIndex);
        this.SpreadSkyLightRecursive(x, y, z + 1, lightIndex);
        this.SpreadSkyLightRecursive(x, y, z - 1, lightIndex);
        this.SpreadSkyLightRecursive(x, y + 1, z, lightIndex);
        this.SpreadSkyLightRecursive(x, y - 1, z, lightIndex);
    }

    private void SpreadSkyLightAroundInChunk(Chunk chunk, int x, int y, int z, int lightIndex) {
        this.SpreadSkyLightRecursiveInChunk(chunk, x - 1, y, z, lightIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x + 1, y, z, lightIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y, z + 1, lightIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y, z - 1, lightIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y + 1, z, lightIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y - 1, z, lightIndex);
    }

    /// <summary>
    /// Same flood as SpreadBlockLightRecursive, but solid blocks stop it and expansion ends once
    /// the next index reaches 15, so index 14, level 1, is the last written.
    /// </summary>
    private void SpreadSkyLightRecursive(int x, int y, int z, int lightIndex) {
        if (this.map.IsBlockExist(x, y, z)) {
            int chunkX = x >> 4;
            int chunkZ = z >> 4;
            int blockX = x & 15;
            int blockZ = z & 15;
            int blockY = y;
            Chunk chunk = this.map.GetChunk(chunkX, chunkZ);
            if (Block.IsSolid(chunk.GetBlockType(blockX, blockY, blockZ))) {
                return;
            }
            byte shade = this.shadesOfLight[lightIndex];
            if (chunk.GetSkyLight(blockX, blockY, blockZ) < shade) {
                if (this.isSetChunkLightDirt) {
                    chunk.isLightDirt = true;
                }
                chunk.SetSkyLight(blockX, blockY, blockZ, shade);
                int nextIndex = lightIndex + 1;
                if (nextIndex < this.numberOfLightShades - 1) {
                    this.SpreadSkyLightRecursive(x - 1, y, z, nextIndex);
                    this.SpreadSkyLightRecursive(x + 1, y, z, nextIndex);
                    this.SpreadSkyLightRecursive(x, y, z + 1, nextIndex);
                    this.SpreadSkyLightRecursive(x, y, z - 1, nextIndex);
                    this.SpreadSkyLightRecursive(x, y + 1, z, nextIndex);
                    this.SpreadSkyLightRecursive(x, y - 1, z, nextIndex);
                }
            }
        }
    }

    /// <summary>
    /// Stays inside a 16 by 128 by 16 chunk and stops once the next index reaches the shade count.
    /// </summary>
    private void SpreadSkyLightRecursiveInChunk(Chunk chunk, int x, int y, int z, int lightIndex) {
        if (x < 0 || x >= 16 || y < 0 || y >= 128 || z < 0 || z >= 16) {
            return;
        }
        if (Block.IsSolid(chunk.GetBlockType(x, y, z))) {
            return;
        }
        byte shade = this.shadesOfLight[lightIndex];
        if (chunk.GetSkyLight(x, y, z) >= shade) {
            return;
        }
        if (this.isSetChunkLightDirt) {
            chunk.isLightDirt = true;
        }
        chunk.SetSkyLight(x, y, z, shade);
        int nextIndex = lightIndex + 1;
        if (nextIndex >= this.numberOfLightShades) {
            return;
        }
        // Lowers the column's precipitation height to just above a lit cell when y > 1: 70 becomes
        // 61 for a cell lit at y 60, so later readers of precipitationHeightMap treat y 61 as that
        // column's top.
        if (nextIndex < this.numberOfLightShades && y > 1 && chunk.precipitationHeightMap[x * 16 + z] > y + 1) {
            chunk.precipitationHeightMap[x * 16 + z] = y + 1;
        }
        this.SpreadSkyLightRecursiveInChunk(chunk, x - 1, y, z, nextIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x + 1, y, z, nextIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y, z + 1, nextIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y, z - 1, nextIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y + 1, z, nextIndex);
        this.SpreadSkyLightRecursiveInChunk(chunk, x, y - 1, z, nextIndex);
    }

    /// <summary>
    /// Set only while a Recalculate method spreads light, so that only edits mark chunks
    /// isLightDirt.
    /// </summary>
    private bool isSetChunkLightDirt;

    /// <summary>
    /// Used only when World.isUseMultiThread is on, to run LightChunk over a list of chunks.
    /// </summary>
    private readonly IBatchProcessor<Chunk> m_BatchProcessor;

    private readonly Map map;

    /// <summary>
    /// The constructor's SetShadesOfLight sizes shadesOfLight from this value.
    /// </summary>
    public int numberOfLightShades = 16;

    public byte[] shadesOfLight;

    /// <summary>
    /// Scratch list filled by both Find methods and read by the refill loops; each search clears
    /// it, so one recalculation must finish before the next begins.
    /// </summary>
    private List<Vector3i> referedBlockList = new List<Vector3i>();
}
