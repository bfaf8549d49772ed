/// <summary>
/// Inspector entry of UIItemIconFactory: the icon sprite of an item id, and its pack price and
/// count.
/// </summary>
[System.Serializable]
public class TextureIDEntry
{
	public int id;
	public string spriteName;
	public int Prices;
	public int count;
}
