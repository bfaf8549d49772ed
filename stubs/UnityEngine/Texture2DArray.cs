// Stand-in for UnityEngine.Texture2DArray: a placeholder for a stack of equally sized textures.
namespace UnityEngine
{
	public class Texture2DArray : Texture
	{
		public int depth;

		public Texture2DArray(int width, int height, int depth, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
		}
	}
}
