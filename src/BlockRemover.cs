/*
 * Turns per-frame digging input into block removal and the world updates that follow it. Digging
 * receives a local cell, shifts it into world coordinates and keeps progress for that cell across
 * calls. Progress is scaled by block hardness, the held tool, player skills, and whether the
 * player is grounded or in water. When progress reaches the maximum, DigBlockAt handles sound,
 * achievements, experience and the tutorial, then calls RemoveBlockAt. RemoveBlockAt creates
 * drops, runs the block's destroy hook, updates fence neighbours, sets the cell to air, relights
 * it and lets the six neighbours convert. Afterwards DigBlockAt flags the dug chunk, the affected
 * border chunks and any light-dirty chunks for update. SetMaterialSpeedUp must supply the table
 * before a matching tool is used or GetMaterialSpeedUp is called.
 */
using UnityEngine;

public class BlockRemover
{
    /// <summary>
    /// When more than this many seconds pass between two Digging calls on the same cell, progress
    /// drops back to zero instead of growing.
    /// </summary>
    private const float DIG_COOL_TIME = 0.5f;

    /// <summary>
    /// Progress reaching this value finishes the dig. Dividing by it also turns progress into the
    /// 0..1 value shown on the progress bar.
    /// </summary>
    private const float DIG_MAX_PERCENTAGE = 100f;

    /// <summary>
    /// Unit offsets to the six neighbours. The fence loop in RemoveBlockAt reads only entries 2 to
    /// 5, which are the horizontal ones in the order -x, +z, +x, -z.
    /// </summary>
    private static Vector3i[] blockAdjacentOffset = new Vector3i[]
    {
        new Vector3i(0, 1, 0),
        new Vector3i(0, -1, 0),
        new Vector3i(-1, 0, 0),
        new Vector3i(0, 0, 1),
        new Vector3i(1, 0, 0),
        new Vector3i(0, 0, -1),
    };

    /// <summary>
    /// World cell whose progress is being accumulated. A Digging call on any other cell starts a
    /// new dig.
    /// </summary>
    private Vector3i diggingLocation;
    private float digPercentage = 0f;
    /// <summary>
    /// Base progress per second for the current target, set to 66.666 / hardness. For hardness 2
    /// this gives about 33.3, so an unmodified dig needs about 3 seconds of continuous calls.
    /// </summary>
    private float digSpeed;
    /// <summary>
    /// Time.time of the last Digging call that reached the end of the method. Early null returns
    /// leave it unchanged.
    /// </summary>
    private float lastDigTime;
    private Map map;
    /// <summary>
    /// Per-material tool multipliers indexed by ItemMaterial cast to int. The field stays null
    /// until SetMaterialSpeedUp is called.
    /// </summary>
    private static float[] MATERIAL_SPEED_UP;
    /// <summary>
    /// Block read when the current dig started. Digging returns it while that dig continues.
    /// </summary>
    private Block targetBlock;
    private World world;

    public BlockRemover(World _world, Map _map)
    {
        world = _world;
        map = _map;
    }

    /// <summary>
    /// Takes world coordinates. Returns without effect if the cell does not exist or its block
    /// cannot be dug.
    /// </summary>
    public void DigBlockAt(Vector3i hitPoint)
    {
        if (!map.IsBlockExist(hitPoint.x, hitPoint.y, hitPoint.z))
        {
            return;
        }
        // An arithmetic shift by 4 and a mask of 15 split a world coordinate into a 16-wide chunk
        // index and a 0..15 offset. For x = -1 this gives chunk -1 and offset 15, because >>
        // rounds toward negative infinity.
        int chunkX = hitPoint.x >> 4;
        int chunkZ = hitPoint.z >> 4;
        int blockX = hitPoint.x & 15;
        int blockY = hitPoint.y;
        int blockZ = hitPoint.z & 15;
        Chunk chunk = map.GetChunk(chunkX, chunkZ);
        Block block = chunk.GetBlock(blockX, blockY, blockZ);
        // The held tool is read here so the removal call below can decide whether the main drop is
        // created.
        ItemToolProperty toolProperty = world.handHolder.HoldToolProperty;

        if (!block.CanDigging())
        {
            return;
        }

        // Sound, achievement count, action and experience all use the block read above, before
        // RemoveBlockAt turns the cell into air.
        MonoInstance<AudioManager>.instance.PlayDigFinishAudio(block.material);

        if (GlobalData.achievementManager != null)
        {
            GlobalData.achievementManager.AddBreakedBlockCount(block.blockID);
        }

        world.player.OnActionComplete(PlayerAction.Dig, 1);
        world.player.skillManager.AddExperience(block.GetExperience());

        // The main drop is created only when the block needs no specific tool, or when the held
        // tool's type equals the block material cast to ToolType. Otherwise the block is still
        // removed, without that drop.
        RemoveBlockAt(hitPoint.x, hitPoint.y, hitPoint.z,
            block.NeedSpecifiedTool() == false || (toolProperty != null && toolProperty.toolType == (ToolType)block.material));

        if(MonoInstance<World>.instance.isTutorial)
        {
            MonoInstance<TutorialManager>.instance.CheckAndRevert(hitPoint);
        }

        // The dug chunk is always flagged. The checks below add neighbour chunks only when the
        // cell lies on a chunk border.
        chunk.markedUpdate = true;
        chunk.isBlockDirty = true;
        // Set to -1 or +1 when the chunk across the x border is flagged because its adjacent cell
        // is not solid. Together with neighborZ it selects the diagonal chunk checked further
        // down.
        int neighborX = 0;
        // Offset 0 borders the chunk at chunkX - 1 and offset 15 borders the one at chunkX + 1.
        // That chunk is flagged when the touching cell is not solid, or when it is solid with snow
        // on top. The y < 127 test keeps y + 1 within the height this check allows.
        if ((hitPoint.x & 15) == 0
            && map.IsBlockExist(hitPoint.x - 1, hitPoint.y, hitPoint.z))
        {
            // left neighbor
            if (!map.GetBlock(hitPoint.x - 1, hitPoint.y, hitPoint.z).IsSolid())
            {
                Chunk adjacentChunk = map.GetChunk(chunkX - 1, chunkZ);
                adjacentChunk.markedUpdate = true;
                neighborX = -1;
            }
            else if(hitPoint.y < 127 
                && map.GetBlockType(hitPoint.x - 1, hitPoint.y + 1, hitPoint.z) == BlockType.Snow)
            {
                Chunk adjacentChunk = map.GetChunk(chunkX - 1, chunkZ);
                adjacentChunk.markedUpdate = true;
            }
        }
        else if ((hitPoint.x & 15) == 15
            && map.IsBlockExist(hitPoint.x + 1, hitPoint.y, hitPoint.z))
        {
            // right neighbor
            if (!map.GetBlock(hitPoint.x + 1, hitPoint.y, hitPoint.z).IsSolid())
            {
                Chunk adjacentChunk = map.GetChunk(chunkX + 1, chunkZ);
                adjacentChunk.markedUpdate = true;
                neighborX = 1;
            }
            else if (hitPoint.y < 127
                && map.GetBlockType(hitPoint.x + 1, hitPoint.y + 1, hitPoint.z) == BlockType.Snow)
            {
                Chunk adjacentChunk = map.GetChunk(chunkX + 1, chunkZ);
                adjacentChunk.markedUpdate = true;
            }
        }

        // Same border logic along z. Offset 0 touches chunkZ - 1 and offset 15 touches chunkZ + 1.
        int neighborZ = 0;
        if ((hitPoint.z & 15) == 0
            && map.IsBlockExist(hitPoint.x, hitPoint.y, hitPoint.z - 1))
        {
            // back neighbor
            if (!map.GetBlock(hitPoint.x, hitPoint.y, hitPoint.z - 1).IsSolid())
            {
                Chunk adjacentChunk = map.GetChunk(chunkX, chunkZ - 1);
                adjacentChunk.markedUpdate = true;
                neighborZ = -1;
            }
            else if (hitPoint.y < 127
                && map.GetBlockType(hitPoint.x, hitPoint.y + 1, hitPoint.z - 1) == BlockType.Snow)
            {
                Chunk adjacentChunk = map.GetChunk(chunkX, chunkZ - 1);
                adjacentChunk.markedUpdate = true;
            }
        }
        else if ((hitPoint.z & 15) == 15
            && map.IsBlockExist(hitPoint.x, hitPoint.y, hitPoint.z + 1))
        {
            // forward neighbor
            if (!map.GetBlock(hitPoint.x, hitPoint.y, hitPoint.z + 1).IsSolid())
            {
                Chunk adjacentChunk = map.GetChunk(chunkX, chunkZ + 1);
                adjacentChunk.markedUpdate = true;
                neighborZ = 1;
            }
            else if (hitPoint.y < 127
                && map.GetBlockType(hitPoint.x, hitPoint.y + 1, hitPoint.z + 1) == BlockType.Snow)
            {
                Chunk adjacentChunk = map.GetChunk(chunkX, chunkZ + 1);
                adjacentChunk.markedUpdate = true;
            }
        }

        // Only for a cell on a chunk corner where both side neighbours were non-solid. Because &&
        // binds tighter than ||, the diagonal chunk is flagged in two cases. The first is a
        // non-solid diagonal cell over a solid one. The second is a solid cell above the diagonal.
        if (neighborX != 0 && neighborZ != 0)
        {
            if (map.IsBlockExist(hitPoint.x + neighborX, hitPoint.y, hitPoint.z + neighborZ)
                && !map.GetBlock(hitPoint.x + neighborX, hitPoint.y, hitPoint.z + neighborZ).IsSolid()
                && map.IsBlockExist(hitPoint.x + neighborX, hitPoint.y - 1, hitPoint.z + neighborZ)
                && map.GetBlock(hitPoint.x + neighborX, hitPoint.y - 1, hitPoint.z + neighborZ).IsSolid()
                || map.IsBlockExist(hitPoint.x + neighborX, hitPoint.y + 1, hitPoint.z + neighborZ)
                && map.GetBlock(hitPoint.x + neighborX, hitPoint.y + 1, hitPoint.z + neighborZ).IsSolid()
                )
            {
                Chunk adjacentChunk = map.GetChunk(chunkX + neighborX, chunkZ + neighborZ);
                adjacentChunk.markedUpdate = true;
            }
        }

        // Every loaded chunk whose isLightDirt flag is set has the flag consumed here and is
        // flagged for update.
        var allChunks = map.GetAllChunks();
        for(int i = 0; i < allChunks.Count; i ++)
        {
            Chunk loadedChunk = allChunks[i];
            if(loadedChunk.isLightDirt)
            {
                loadedChunk.isLightDirt = false;
                loadedChunk.markedUpdate = true;
            }
        }
    }

    /// <summary>
    /// Called repeatedly with a cell in local coordinates. Returns the block being dug, or null
    /// when the cell does not exist, the block is broken instantly, or the block cannot be dug.
    /// </summary>
    public Block Digging(Vector3i targetLocation)
    {
        // Adds centerAxis on x and z only to get world coordinates. y is used as given.
        targetLocation.x = targetLocation.x + MonoInstance<World>.instance.centerAxis.x;
        targetLocation.z = targetLocation.z + MonoInstance<World>.instance.centerAxis.z;
        float now = Time.time;
        // A new target resets progress, reads the block and computes digSpeed. No progress is
        // added on this first call.
        if (targetLocation != diggingLocation)
        {
            if (!map.IsBlockExist(targetLocation.x, targetLocation.y, targetLocation.z))
            {
                return null;
            }
            diggingLocation = targetLocation;
            int chunkX = targetLocation.x >> 4;
            int chunkZ = targetLocation.z >> 4;
            int blockX = targetLocation.x & 15;
            int blockY = targetLocation.y;
            int blockZ = targetLocation.z & 15;
            digPercentage = 0;
            targetBlock = map.GetChunk(chunkX, chunkZ).GetBlock(blockX, blockY, blockZ);
            var hardness = targetBlock.GetBlockHardness();
            // A zero-hardness block is removed on the first call if it can be dug. This also
            // avoids dividing by zero below.
            if (hardness == 0)
            {
                if(targetBlock.CanDigging())
                    DigBlockAt(targetLocation);
                return null;
            }
            // Example: hardness 1.5 gives 1 / 1.5 * 66.666, which is about 44.4 progress per
            // second.
            digSpeed = 1.0f / hardness * 66.666f;
        }
        else if (now - lastDigTime > DIG_COOL_TIME)
        {
            digPercentage = 0;
        }
        else
        {
            if (!targetBlock.CanDigging())
            {
                return null;
            }
            var material = targetBlock.material;
            var toolProperty = world.handHolder.HoldToolProperty;
            // Modifiers multiply together. Airborne and in water each give 0.2, so both together
            // give 0.04. A matching tool applies its material factor plus the saw or pickaxe skill
            // factor. Without one, a tool-requiring block gives 0.33 and a sword gives 1.5, so
            // both together give 0.495.
            float speedUp = digSpeed;
            if (!world.player.isGrounded)
            {
                speedUp *= 0.2f;
            }
            if (world.player.isInWater)
            {
                speedUp *= 0.2f;
            }
            if (toolProperty != null && toolProperty.toolType == (ToolType)material)
            {
                speedUp *= MATERIAL_SPEED_UP[(int)toolProperty.itemMaterial];
                if (toolProperty.toolType == ToolType.Axe)
                {
                    speedUp *= world.player.skillManager.SawSpeedUp;
                }
                else if (toolProperty.toolType == ToolType.Pickaxe)
                {
                    speedUp *= world.player.skillManager.PickaxeSpeedUp;
                }
            }
            else
            {
                if (targetBlock.NeedSpecifiedTool())
                {
                    speedUp *= 0.33f;
                }
                if (toolProperty != null && toolProperty.toolType == ToolType.Sword)
                {
                    speedUp *= 1.5f;
                }
            }

            // Progress grows by speed times frame time. At 33.3 per second with no modifiers, it
            // reaches 100 after 3 seconds.
            digPercentage += speedUp * Time.deltaTime;
            MonoInstance<GameSceneController>.instance.diggingProgress.SetProgress(digPercentage / DIG_MAX_PERCENTAGE);
            if (digPercentage >= DIG_MAX_PERCENTAGE)
            {
                DigBlockAt(targetLocation);
                // No cell lies below y 0, so the next call takes whatever fills the cell as a new
                // target, with its progress from zero.
                diggingLocation.y = -1;
            }
        }
        // Also runs on the cool-down reset path, so the next call continues the restarted dig
        // rather than resetting again.
        lastDigTime = Time.time;
        return targetBlock;
    }

    /// <summary>
    /// Reads the same table Digging uses, so SetMaterialSpeedUp must run first.
    /// </summary>
    public static float GetMaterialSpeedUp(ItemMaterial material)
    {
        return MATERIAL_SPEED_UP[(int)material];
    }

    /// <summary>
    /// Treats the removal as done with the right tool, so the main drop is created.
    /// </summary>
    public void RemoveBlockAt(int worldX, int worldY, int worldZ)
    {
        RemoveBlockAt(worldX, worldY, worldZ, true);
    }

    /// <summary>
    /// Takes world coordinates and assumes the chunk exists, because nothing here checks the cell.
    /// usedSpecifiedTool only gates the main drop.
    /// </summary>
    public void RemoveBlockAt(int worldX, int worldY, int worldZ, bool usedSpecifiedTool)
    {
        int chunkX = worldX >> 4;
        int chunkZ = worldZ >> 4;
        int blockX = worldX & 15;
        int blockY = worldY;
        int blockZ = worldZ & 15;
        Chunk chunk = map.GetChunk(chunkX, chunkZ);
        Block block = chunk.GetBlock(blockX, blockY, blockZ);
        // Metadata is read before the cell is cleared, so the drop item and quantity reflect the
        // block's state, such as a crop's growth stage.
        int metaData = chunk.GetBlockMetaData(blockX, blockY, blockZ);

        // create fall object
        int dropItemIndex = block.GetDropItem(metaData);
        // A negative index means no drop. The extra drop below does not depend on the tool flag.
        if (usedSpecifiedTool && dropItemIndex >= 0)
        {
            int dropQuantity = block.GetDropQuantity(metaData);
            MonoInstance<FallObjectController>.instance.CreateFallObject(
                PhysicsHelper.GetBlockAABB(worldX, worldY, worldZ, false), dropItemIndex, dropQuantity);
        }
        dropItemIndex = block.GetExtraDropItem(metaData);
        if (dropItemIndex >= 0)
        {
            MonoInstance<FallObjectController>.instance.CreateFallObject(
                PhysicsHelper.GetBlockAABB(worldX, worldY, worldZ, false), dropItemIndex);
        }

        // on destroy function
        try
        {
            block.OnBlockDestroy(world, worldX, worldY, worldZ);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }

        // For each horizontal neighbour that is a fence, one metadata bit is cleared. Bit k pairs
        // with offset 2 + k, so (i + 2) % 4 picks the bit facing back at the removed cell.
        // Example: the -x neighbour (i = 0) loses bit 2, which pairs with +x.
        if (block.IsSolid() || block.type == BlockType.Fence || block.type == BlockType.FenceGate)
        {
            // if solid, recalculate fence neighbor
            for (int i = 0; i < 4; i ++)
            {
                int neighborIndex = 2 + i;
                if (map.IsBlockExist(worldX + blockAdjacentOffset[neighborIndex].x
                    , worldY + blockAdjacentOffset[neighborIndex].y, worldZ + blockAdjacentOffset[neighborIndex].z)
                    && map.GetBlock(worldX + blockAdjacentOffset[neighborIndex].x
                    , worldY + blockAdjacentOffset[neighborIndex].y, worldZ + blockAdjacentOffset[neighborIndex].z).type == BlockType.Fence)
                {
                    int neighborMetaData = map.GetBlockMetaData(
                        worldX + blockAdjacentOffset[neighborIndex].x,
                        worldY + blockAdjacentOffset[neighborIndex].y,
                        worldZ + blockAdjacentOffset[neighborIndex].z) & (~(1 << ((i + 2) % 4)));
                    map.SetBlockMetaData(worldX + blockAdjacentOffset[neighborIndex].x,
                        worldY + blockAdjacentOffset[neighborIndex].y,
                        worldZ + blockAdjacentOffset[neighborIndex].z, neighborMetaData);
                }
            }
        }
        if(MonoInstance<World>.instance.isTutorial)
        {
            MonoInstance<TutorialManager>.instance.InsertBlock(block.type);
        }
        // The cell becomes air before the lighting work below, so the recalculation sees the
        // opened cell.
        chunk.SetBlockType(blockX, blockY, blockZ, BlockType.Air);
        chunk.isBlockDirty = true;
        // Only blocks rendered as full cubes touch the height map here. If the removed cell was at
        // or above the stored height, the column is recomputed. Example: with worldY 70 and a new
        // height of 64, sky light is recalculated for y = 70 down to 65.
        if (block.RenderAsNormalBlock())
        {
            if (blockY >= chunk.GetHeight(blockX, blockZ))
            {
                chunk.UpdateHeightMap(blockX, blockZ);
            }
            int height = chunk.GetHeight(blockX, blockZ);
            if (height < worldY)
            {
                for (int y = worldY; y > height; y--)
                {
                    world.lightProcessor.RecalculateSkyLightAround(worldX, y, worldZ);
                }
            }
            else
            {
                world.lightProcessor.RecalculateSkyLightAround(worldX, worldY, worldZ);
                world.lightProcessor.RecalculateBlockLightAround(worldX, worldY, worldZ);
            }
        }
        // block light
        if (block.type == BlockType.Fire || block.type == BlockType.Torch || block.type == BlockType.Furnance
            || block.type == BlockType.Oven || block.type == BlockType.LightFlower || block.type == BlockType.Lamp)
        {
            world.lightProcessor.RecalculateBlockLightAround(worldX, worldY, worldZ, 0);
        }

        // convert neighbor block type
        world.map.SetBlockAfterDigging(worldX - 1, worldY, worldZ, BlockFromDirection.Right);
        world.map.SetBlockAfterDigging(worldX + 1, worldY, worldZ, BlockFromDirection.Left);
        world.map.SetBlockAfterDigging(worldX, worldY - 1, worldZ, BlockFromDirection.Up);
        world.map.SetBlockAfterDigging(worldX, worldY + 1, worldZ, BlockFromDirection.Down);
        world.map.SetBlockAfterDigging(worldX, worldY, worldZ - 1, BlockFromDirection.Forward);
        world.map.SetBlockAfterDigging(worldX, worldY, worldZ + 1, BlockFromDirection.Back);
    }

    /// <summary>
    /// Stores the given array reference. Later changes to that array change the multipliers used
    /// when digging.
    /// </summary>
    public static void SetMaterialSpeedUp(float[] materialSpeedUpList)
    {
        MATERIAL_SPEED_UP = materialSpeedUpList;
    }
}
