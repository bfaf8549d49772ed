// Stand-in for UnityEngine.MeshRenderer: the Renderer that draws a MeshFilter's mesh (here nothing).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
