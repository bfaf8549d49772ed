/// <summary>
/// Grows a tree with its trunk foot at a world block position; false when there is no room.
/// </summary>
public interface ITreeGenerator
{
	bool Generate(int worldX, int worldY, int worldZ);
}
