using System;
using UnityEngine;

/// <summary>
/// An item id with the rectangle of its icon in the item atlas.
/// </summary>
[Serializable]
public class TextureUVUnion
{
	public int id;
	public Rect uv;
}
