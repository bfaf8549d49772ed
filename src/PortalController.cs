/*
 * Builds, activates, removes and opens portals. A portal is a 3×3 floor keyed by its centre
 * position. Each of the eight ring blocks carries metadata equal to its flatDirections index plus
 * 1, so any ring block leads back to the centre, and metadata 0 marks a ring block in no active
 * portal. Activation fills the 3×3×2 volume above the floor with PortalSpace and sets the centre's
 * metadata to 1 at floor level and one block above; Destroy undoes this. Register and UnRegister
 * maintain portalList, TryCreate activates a registered entry, and OpenPortal turns a touched
 * block into a key for the UI.
 */
using System.Collections.Generic;
using System.Text;
using Stopwatch = System.Diagnostics.Stopwatch;

public class PortalController
{
    /// <summary>
    /// Stays null until SetDungeonList is called.
    /// </summary>
    private List<PortalInfo> dungeonList;
    private ItemPackage itemPackage;
    private Map map;
    private List<PortalInfo> portalList;
    /// <summary>
    /// Shared by all instances and reset to 0 by the constructor. Register numbers portal names
    /// from it and only increments it, so names are not reused after UnRegister.
    /// </summary>
    private static int totalCreatedPortalCount;

    /// <summary>
    /// The eight horizontal neighbours of a centre block. Their order is part of the ring metadata
    /// encoding: metadata m maps to entry m - 1. For example, metadata 7 is (1, 0, 0), so a ring
    /// block at (10, 5, 20) has its centre at (9, 5, 20).
    /// </summary>
    private static readonly Vector3i[] flatDirections = new Vector3i[] { new Vector3i(-1, 0, -1), new Vector3i(-1, 0, 0), new Vector3i(-1, 0, 1),
                                                           new Vector3i( 0, 0, -1),                                   new Vector3i(0, 0, 1),
                                                           new Vector3i( 1, 0, -1), new Vector3i( 1, 0, 0), new Vector3i(1, 0, 1)                   };

    public PortalController(World world, Map map)
    {
        this.map = map;
        this.itemPackage = world.itemPackage;
        this.portalList = new List<PortalInfo>();
        totalCreatedPortalCount = 0;
    }

    /// <summary>
    /// A read-only check that returns true only for a DungeonPortalInfo whose dungeon level limit
    /// the player meets and whose every consumable item is held in the needed count. No item is
    /// removed here. With an empty consumable list, the level check is the only condition.
    /// </summary>
    public bool CheckDungeonPortalState(PortalInfo portalInfo)
    {
        DungeonPortalInfo dungeonPortalInfo = portalInfo as DungeonPortalInfo;
        if (dungeonPortalInfo == null)
        {
            return false;
        }
        DungeonInfo dungeonInfo = dungeonPortalInfo.dungeonInfo;
        if (dungeonInfo == null)
        {
            return false;
        }
        EntityPlayer player = World.instance.player;
        if (player.skillManager.Level < dungeonInfo.levelLimit)
        {
            return false;
        }
        for (int i = 0; i < dungeonInfo.consumableItems.Count; i++)
        {
            DungeonInfo.ItemUnion itemUnion = dungeonInfo.consumableItems[i];
            if (!this.itemPackage.IsItemEnough(itemUnion.id, itemUnion.count))
            {
                return false;
            }
        }
        return true;
    }

    public int CreateBossPortal()
    {
        int baseX = MathHelper.FastFloor(World.instance.playerSpawnPositionInBossStage.x);
        int baseZ = MathHelper.FastFloor(World.instance.playerSpawnPositionInBossStage.z);
        // The floor height is the lowest precipitation height among the 3×3 columns around the
        // spawn, capped at 128 by this start value. For example, heights 70, 68 and 69 give 68.
        int baseY = 128;
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                int height = this.map.GetPrecipitationHeightInBossStage(baseX + i, baseZ + j);
                if (height < baseY)
                {
                    baseY = height;
                }
            }
        }
        for (int k = -1; k < 2; k++)
        {
            for (int m = -1; m < 2; m++)
            {
                // All nine floor blocks, centre included, become PortalBoss. The ring metadata and
                // PortalSpace volume then follow the same layout that TryCreate writes.
                this.map.SetBlockType(baseX + k, baseY, baseZ + m, BlockType.PortalBoss);
            }
        }
        for (int n = 0; n < PortalController.flatDirections.Length; n++)
        {
            this.map.SetBlockMetaData(baseX + PortalController.flatDirections[n].x, baseY + PortalController.flatDirections[n].y, baseZ + PortalController.flatDirections[n].z, n + 1);
        }
        for (int layer = 1; layer < 3; layer++)
        {
            for (int dir = 0; dir < PortalController.flatDirections.Length; dir++)
            {
                this.map.SetBlockType(baseX + PortalController.flatDirections[dir].x, baseY + PortalController.flatDirections[dir].y + layer, baseZ + PortalController.flatDirections[dir].z, BlockType.PortalSpace);
            }
            this.map.SetBlockType(baseX, baseY + layer, baseZ, BlockType.PortalSpace);
        }
        this.map.SetBlockMetaData(baseX, baseY + 1, baseZ, 1);
        this.map.SetBlockMetaData(baseX, baseY, baseZ, 1);
        // The returned value is the floor height, and the PortalSpace volume fills the two levels
        // above it.
        return baseY;
    }

    public void Destroy(Vector3i pos, BlockType blockType)
    {
        // Only floor blocks are handled. A ring block (Portal) is first resolved to its centre,
        // and one with metadata 0 belongs to no active portal, so nothing happens.
        if (blockType == BlockType.Portal || blockType == BlockType.PortalBase)
        {
            if (blockType == BlockType.Portal)
            {
                int metaData = this.map.GetBlockMetaData(pos.x, pos.y, pos.z);
                if (metaData <= 0)
                {
                    return;
                }
                pos = new Vector3i(pos.x - PortalController.flatDirections[metaData - 1].x, pos.y - PortalController.flatDirections[metaData - 1].y, pos.z - PortalController.flatDirections[metaData - 1].z);
            }
            // The centre need not be registered. If no entry is found, the blocks are still
            // cleared and only the isActive update is skipped.
            PortalInfo portalInfo = null;
            for (int i = 0; i < this.portalList.Count; i++)
            {
                if (this.portalList[i].key == pos)
                {
                    portalInfo = this.portalList[i];
                    break;
                }
            }
            // An inactive portal has no space to clear.
            if (portalInfo != null && !portalInfo.isActive)
            {
                return;
            }

            for (int j = 0; j < PortalController.flatDirections.Length; j++)
            {
                this.map.SetBlockMetaData(pos.x + PortalController.flatDirections[j].x, pos.y + PortalController.flatDirections[j].y, pos.z + PortalController.flatDirections[j].z, 0);
                // Binary + binds tighter than >>, so this is (x + dx) >> 4, the 16-wide chunk
                // index, and the arithmetic shift floors negatives (-1 >> 4 is -1). Every ring
                // chunk is marked because the ring can cross a chunk border.
                this.map.GetChunk(pos.x + PortalController.flatDirections[j].x >> 4, pos.z + PortalController.flatDirections[j].z >> 4).isBlockDirty = true;
            }
            for (int layer = 1; layer < 3; layer++)
            {
                for (int dir = 0; dir < PortalController.flatDirections.Length; dir++)
                {
                    // Ring and centre columns are cleared two levels up, which replaces the
                    // PortalSpace blocks with Air.
                    this.map.SetBlockType(pos.x + PortalController.flatDirections[dir].x, pos.y + PortalController.flatDirections[dir].y + layer, pos.z + PortalController.flatDirections[dir].z, BlockType.Air);
                }
                this.map.SetBlockType(pos.x, pos.y + layer, pos.z, BlockType.Air);
            }
            this.map.SetBlockMetaData(pos.x, pos.y + 1, pos.z, 0);
            this.map.SetBlockMetaData(pos.x, pos.y, pos.z, 0);
            // The portal light particle is recycled by the position one block above the centre.
            MonoInstance<ParticleController>.instance.Recycle(ParticleType.PortalLight, new Vector3i(pos.x, pos.y + 1, pos.z));

            if (portalInfo != null)
            {
                portalInfo.isActive = false;
            }

            Chunk chunk = map.GetChunk(pos.x >> 4, pos.z >> 4);
            chunk.markedUpdate = true;
        }
    }

    public List<PortalInfo> GetPortalList(PortalType type)
    {
        // Any type other than NormalPortal returns the dungeon list, which may be null.
        if (type == PortalType.NormalPortal)
        {
            return this.portalList;
        }
        return this.dungeonList;
    }

    public void OpenPortal(Vector3i pos)
    {
        // In the boss stage, pos is ignored and the boss portal interface opens.
        if (World.instance.isInBossStage)
        {
            GameSceneController.instance.ShowPortalBossInterface();
        }
        else
        {
            BlockType blockType = this.map.GetBlockType(pos.x, pos.y, pos.z);
            int startY = pos.y;
            // Searches down from the touched block through at most two lower blocks, so touching
            // the space above a floor still finds it. For example, from y 12 it reads 12, 11 and
            // 10, then gives up. It also stops once y is at or below 1.
            while (blockType != BlockType.Portal && blockType != BlockType.PortalBase)
            {
                if (pos.y <= 1 || startY - pos.y >= 2)
                {
                    return;
                }
                blockType = this.map.GetBlockType(pos.x, --pos.y, pos.z);
            }
            Vector3i key = pos;
            // A PortalBase is the centre itself. A Portal ring block is mapped to the centre
            // through its metadata, and metadata 0 means it is in no active portal.
            if (blockType != BlockType.PortalBase)
            {
                int metaData = this.map.GetBlockMetaData(pos.x, pos.y, pos.z);
                if (metaData <= 0)
                {
                    return;
                }
                key = new Vector3i(pos.x - PortalController.flatDirections[metaData - 1].x, pos.y - PortalController.flatDirections[metaData - 1].y, pos.z - PortalController.flatDirections[metaData - 1].z);
            }
            GameSceneController.instance.ShowPortalInterface(key);
        }
    }

    public void Register(Vector3i key)
    {
        // Registering an existing key does nothing, so repeated calls for one position leave a
        // single entry.
        for (int i = 0; i < this.portalList.Count; i++)
        {
            if (this.portalList[i].key == key)
            {
                return;
            }
        }
        // Names run Portal1, Portal2, and so on, and new entries start inactive.
        StringBuilder sb = new StringBuilder(25);
        sb.Append("Portal");
        sb.Append(totalCreatedPortalCount + 1);
        this.portalList.Add(new PortalInfo(sb, key));
        totalCreatedPortalCount++;
    }

    public void SetDungeonList(List<PortalInfo> dungeonList)
    {
        this.dungeonList = dungeonList;
    }

    public void TryCreate(Vector3i worldPos)
    {
        // The ore check comes first, so a missing ore shows its error even for a key that is not
        // registered.
        if (!this.itemPackage.IsItemEnough(Item.amethystOre.id, 1))
        {
            GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_no_diamond"]);
            return;
        }
        PortalInfo info = null;
        for (int i = 0; i < this.portalList.Count; i++)
        {
            if (this.portalList[i].key == worldPos)
            {
                info = this.portalList[i];
                break;
            }
        }
        // Only a registered, inactive portal is activated. Any other key returns with no message
        // and no ore used.
        if (info != null && !info.isActive)
        {
            for (int j = 0; j < PortalController.flatDirections.Length; j++)
            {
                // Each ring block must be loaded, be a Portal block, and have metadata 0, meaning
                // it is not already in another active ring.
                if (!this.map.IsBlockExist(worldPos.x + PortalController.flatDirections[j].x, worldPos.y + PortalController.flatDirections[j].y, worldPos.z + PortalController.flatDirections[j].z))
                {
                    GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_incomplete"]);
                    return;
                }
                if (this.map.GetBlockType(worldPos.x + PortalController.flatDirections[j].x, worldPos.y + PortalController.flatDirections[j].y, worldPos.z + PortalController.flatDirections[j].z) != BlockType.Portal || this.map.GetBlockMetaData(worldPos.x + PortalController.flatDirections[j].x, worldPos.y + PortalController.flatDirections[j].y, worldPos.z + PortalController.flatDirections[j].z) != 0)
                {
                    GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_incomplete"]);
                    return;
                }
            }
            // The two levels above the whole 3×3 floor must be loaded and must be Air.
            for (int k = 1; k < 3; k++)
            {
                for (int l = 0; l < PortalController.flatDirections.Length; l++)
                {
                    if (!this.map.IsBlockExist(worldPos.x + PortalController.flatDirections[l].x, worldPos.y + PortalController.flatDirections[l].y + k, worldPos.z + PortalController.flatDirections[l].z))
                    {
                        GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_space"]);
                        return;
                    }
                    if (this.map.GetBlockType(worldPos.x + PortalController.flatDirections[l].x, worldPos.y + PortalController.flatDirections[l].y + k, worldPos.z + PortalController.flatDirections[l].z) != BlockType.Air)
                    {
                        GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_space"]);
                        return;
                    }
                }
                if (!this.map.IsBlockExist(worldPos.x, worldPos.y + k, worldPos.z))
                {
                    GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_space"]);
                    return;
                }
                if (this.map.GetBlockType(worldPos.x, worldPos.y + k, worldPos.z) != BlockType.Air)
                {
                    GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_space"]);
                    return;
                }
            }
            // Writes happen only after every check passes, so a failed attempt leaves the blocks
            // and items unchanged.
            for (int m = 0; m < PortalController.flatDirections.Length; m++)
            {
                this.map.SetBlockMetaData(worldPos.x + PortalController.flatDirections[m].x, worldPos.y + PortalController.flatDirections[m].y, worldPos.z + PortalController.flatDirections[m].z, m + 1);
            }
            for (int layer = 1; layer < 3; layer++)
            {
                for (int dir = 0; dir < PortalController.flatDirections.Length; dir++)
                {
                    this.map.SetBlockType(worldPos.x + PortalController.flatDirections[dir].x, worldPos.y + PortalController.flatDirections[dir].y + layer, worldPos.z + PortalController.flatDirections[dir].z, BlockType.PortalSpace);
                }
                this.map.SetBlockType(worldPos.x, worldPos.y + layer, worldPos.z, BlockType.PortalSpace);
            }
            this.map.SetBlockMetaData(worldPos.x, worldPos.y + 1, worldPos.z, 1);
            this.map.SetBlockMetaData(worldPos.x, worldPos.y, worldPos.z, 1);
            info.isActive = true;
            // The ore is consumed only on success.
            this.itemPackage.RemoveItem(Item.amethystOre.id, 1);
            map.GetChunk(worldPos.x >> 4, worldPos.z >> 4).markedUpdate = true;
            // Reports the creation through the Platform hook after all map and item changes are
            // done.
            Platform.FlurryPortalCreate();
        }
    }

    public void UnRegister(Vector3i key)
    {
        // Removes the first entry with this key. The map blocks and the name counter are left as
        // they are.
        for (int i = 0; i < this.portalList.Count; i++)
        {
            if (this.portalList[i].key == key)
            {
                this.portalList.RemoveAt(i);
                return;
            }
        }
    }

    public int ActivedPortalCount
    {
        get
        {
            // Counts only normal portals; the dungeon list is not included.
            int count = 0;
            for (int i = 0; i < this.portalList.Count; i++)
            {
                if (this.portalList[i].isActive)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public int CreatedPortalCount
    {
        get
        {
            return totalCreatedPortalCount;
        }
        // Setting this changes the number the next Register puts into a name, for every
        // PortalController, since the value is static.
        set
        {
            totalCreatedPortalCount = value;
        }
    }
}
