/*
 * Holds the item texture UV table and builds itemUVIndex, which maps an item id to its position in
 * itemUVArray.
 */
using UnityEngine;

public class ItemMaterialController : MonoInstance<ItemMaterialController>
{
    public TextureUVUnion[] itemUVArray;
    public int[] itemUVIndex;
    public ItemTexturePacker texturePacker;
    /// <summary>
    /// Ids must be below 1024, ids with no UV stay -1, and if an id appears twice the last position
    /// wins.
    /// </summary>
    public void InitializeIndex()
    {
        itemUVIndex = new int[1024];
        for (int i = 0; i < itemUVIndex.Length; i++)
        {
            itemUVIndex[i] = -1;
        }

        for (int i = 0; i < itemUVArray.Length; i++)
        {
            itemUVIndex[itemUVArray[i].id] = i;
        }
    }
}
