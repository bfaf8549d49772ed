// Stand-in for UnityEngine.Collider: the base of the collider placeholders; it keeps enabled and isTrigger and collides with nothing.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
