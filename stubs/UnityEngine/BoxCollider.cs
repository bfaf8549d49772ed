// Stand-in for UnityEngine.BoxCollider: a box collider placeholder that keeps its centre and size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
