/*
 * Paints patches of light corroded dirt onto a chunk's surface. For each of countPerChunk attempts
 * that passes the percentage roll, Reshape grows a random blob in the 8x8 noiseShape grid, and
 * Decorate lays that grid at a random offset in the chunk, turning each marked column's top block
 * into CorrodedDirtLight when it is CorrodedDirt or CorrodedDirtSurface. noiseShape and shapeQueue
 * are reused by every attempt, so Reshape must run right before each placement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LightCorrodedDirtGenerator : DecorationGenerator {
    public LightCorrodedDirtGenerator(int count, int probability) {
        this.countPerChunk = count;
        this.probabilityPercentage = probability;
        this.noiseShape = new bool[64];
        this.shapeQueue = new Queue<int>();
        this.growthSlope = -4.25f;
    }

    public override void Decorate(Chunk chunk, System.Random rand) {
        int startX = chunk.chunkX * Block.ChunkWidth + 1;
        int startZ = chunk.chunkZ * Block.ChunkWidth + 1;
        for (int i = 0; i < this.countPerChunk; i++) {
            // A probability of 100 or more skips the roll; otherwise rand.Next(100) gives 0 to 99,
            // so 30 passes 30 rolls in 100.
            if (this.probabilityPercentage >= 100 || rand.Next(100) < this.probabilityPercentage) {
                this.Reshape(rand);
                int originX = startX + rand.Next(8);
                int originZ = startZ + rand.Next(8);
                for (int j = 0; j < SHAPE_SIZE; j++) {
                    for (int k = 0; k < SHAPE_SIZE; k++) {
                        if (this.noiseShape[j + k * SHAPE_SIZE]) {
                            int worldX = originX + j;
                            int worldZ = originZ + k;
                            // Only the block one below the precipitation height is tested, so a
                            // patch changes at most one block per column.
                            int y = MonoInstance<World>.instance.map.GetPrecipitationHeight(worldX, worldZ) - 1;
                            BlockType blockType = MonoInstance<World>.instance.map.GetBlockType(worldX, y, worldZ);
                            if (blockType == BlockType.CorrodedDirtSurface || blockType == BlockType.CorrodedDirt) {
                                MonoInstance<World>.instance.map.SetBlockType(worldX, y, worldZ, BlockType.CorrodedDirtLight);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chebyshev distance from the grid centre (3.5, 3.5), divided by 16, times growthSlope, added
    /// to 44: cells 3 or 4 give about 43.87, edge cells 0 or 7 give about 43.07. Against an integer
    /// roll of 0 to 99, rolls 0 to 43 pass everywhere.
    /// </summary>
    private float GetGrowthProbability(int lx, int lz) {
        float distance = Mathf.Max(Mathf.Abs(lx - 3.5f), Mathf.Abs(lz - 3.5f)) / 8f / 2f;
        return MAX_PROBABILITY + this.growthSlope * distance;
    }

    private void Reshape(System.Random rand) {
        Array.Clear(this.noiseShape, 0, this.noiseShape.Length);
        this.shapeQueue.Clear();
        // 64 / 2 + 4 = 36, which is x 4, z 4 in the x + z * 8 layout.
        int center = this.noiseShape.Length / 2 + 4;
        this.shapeQueue.Enqueue(center);
        this.noiseShape[center] = true;
        // Each cell is marked before it is queued, so it enters the queue once and the loop ends
        // after at most 64 cells.
        while (this.shapeQueue.Count > 0) {
            int index = this.shapeQueue.Dequeue();
            int x = index % SHAPE_SIZE;
            int z = index / SHAPE_SIZE;
            float growthProbability = this.GetGrowthProbability(x, z);
            for (int i = 0; i < Vector2i.Directions.Length; i++) {
                if (rand.Next(100) < growthProbability) {
                    int lx = x + Vector2i.Directions[i].x;
                    int lz = z + Vector2i.Directions[i].z;
                    if (lx >= 0 && lx < SHAPE_SIZE && lz >= 0 && lz < SHAPE_SIZE) {
                        int neighbor = lx + lz * SHAPE_SIZE;
                        if (!this.noiseShape[neighbor]) {
                            this.shapeQueue.Enqueue(neighbor);
                            this.noiseShape[neighbor] = true;
                        }
                    }
                }
            }
        }
    }

    private float growthSlope;
    private const float MAX_PROBABILITY = 44f;
    private const float MIN_PROBABILITY = 10f;
    private const int SHAPE_SIZE = 8;
    private int countPerChunk;
    private bool[] noiseShape;
    private int probabilityPercentage;
    private Queue<int> shapeQueue;
}
