/*
 * Supplies linear congruential randomness: a running generator seeded from the clock, and position
 * hashes mixed with a world seed set through SetSeed.
 */
using UnityEngine;
using System;

public class LCG
{
    /// <summary>
    /// About 1/2^32, which scales a signed int hash into roughly -0.5 to 0.5.
    /// </summary>
    private const float INV_MAX_INT = 2.328306e-10f;
    private const int lcg_a = 1103515245;
    private const int lcg_b = 12345;
    private static int seed;
    private static int updateLCG = new System.Random((int)DateTime.Now.Ticks).Next();

    public static int UpdateLCG
    {
        get
        {
            updateLCG = updateLCG * lcg_a + lcg_b;
            return updateLCG;
        }
    }

    public static Vector2 GenerateBlockLocalRandomPos(int chunkX, int chunkZ, int blockX, int blockZ)
    {
        // XOR ignores order, so chunk (1,2) and chunk (2,1) with equal block coordinates hash
        // alike.
        int hash = chunkX ^ chunkZ ^ blockX ^ blockZ ^ seed;
        hash = hash * lcg_a + lcg_b;
        return new Vector2(hash * INV_MAX_INT, (hash * lcg_a + lcg_b) * INV_MAX_INT);     
    }        

    public static int RandomDepth(int chunkX, int chunkZ, int blockX, int blockZ)
    {
        int hash = chunkX ^ chunkZ ^ blockX ^ blockZ ^ seed;        
        return hash * lcg_a + lcg_b;
    }

    public static void SetSeed(int newSeed)
    {
        LCG.seed = newSeed;
    }        
}
