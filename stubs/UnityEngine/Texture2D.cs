// Stand-in for UnityEngine.Texture2D: a texture placeholder that draws nothing.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
