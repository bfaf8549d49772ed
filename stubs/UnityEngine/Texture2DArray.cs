// Stand-in for UnityEngine.Texture2DArray: a placeholder for a stack of equally sized textures.
namespace UnityEngine
{
	public class Texture2DArray : Texture
	{
	}
}
