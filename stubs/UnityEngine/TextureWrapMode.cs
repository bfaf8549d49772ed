// Stand-in for UnityEngine.TextureWrapMode: how a texture repeats outside 0..1.
namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}
}
