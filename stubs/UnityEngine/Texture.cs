// Stand-in for UnityEngine.Texture: the base of the texture placeholders.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
