/// <summary>
/// Holds a texture index and a UV rectangle for each distinct face, with both arrays sized by the
/// face count.
/// </summary>
public class BlockMaterial
{
    public int[] textureIndexs;
    public UnityEngine.Rect[] uvs;

    public BlockMaterial(int differentFacesCount)
    {
        textureIndexs = new int[differentFacesCount];
        uvs = new UnityEngine.Rect[differentFacesCount];
    }
}
