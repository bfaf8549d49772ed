/*
 * Holds editor-assigned pairs of id and texture, alongside an atlas, for one component.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemTextureUnion
{
    public int id;
    public Texture2D texture;
}

public class ItemTexturePacker : MonoBehaviour
{
    public ItemTextureUnion[] textureArrayList;
    public AtlasTexture atlas;
}
