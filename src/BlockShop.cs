/*
 * Block whose hit plays the interface sound either way. The hit counts as handled only while the
 * uiPlaying object is active.
 */
using UnityEngine;

public class BlockShop : Block
{
    public BlockShop(BlockType _type)
        : base(_type)
    {
    }

    public BlockShop(BlockType _type, DiggingType _material)
        : base(_type, _material)
    {
    }
    
    public override bool OnHit(AABB hitAABB)
    {
        MonoInstance<AudioManager>.instance.PlayBlockInterface();
        if (!MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active)
        {
            return false;
        }
        return true;
    }
}
