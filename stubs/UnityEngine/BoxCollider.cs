// Stand-in for UnityEngine.BoxCollider: a box collider placeholder that keeps its centre and size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}
}
