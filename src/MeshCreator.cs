/*
 * Builds a mesh of two crossed, two-sided quads sized by the chosen MeshType and gives it to the
 * object's MeshFilter. OnEnable creates the Mesh once, then Refresh rebuilds it from the shared
 * vertex, UV and triangle lists, which are cleared at the start of each rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshCreator : MonoBehaviour
{
	#region enum
	public enum MeshType
	{
		Fire,
		MediumFire,
		BigFire
	}
	#endregion
	
	#region val
	//mesh定义完毕后用的
	private Mesh mesh;
	
	//mesh定义中使用的：
	private List<int> triangles = new List<int>();
	private List<Vector2> uv = new List<Vector2>();
	private List<Vector3> vertices = new List<Vector3>();
	private const int QUAD_VERTICE_COUNT = 4;
	#endregion
	
	#region data
	public MeshType type;
	#endregion
	
	#region method
	/// <summary>
	/// 根据quad的4个顶点确定mesh，要求左下、左上、右下、右上的顺序传入
	/// </summary>
	/// <param name="quadVertices"></param>
	private void CreateDoubleFace(Vector3[] quadVertices)
	{
		// Arrays of any other length are ignored, so nothing is added.
		if(quadVertices.Length != QUAD_VERTICE_COUNT)
		{
			return;
		} 
		// Offsets this quad's triangle indices past the vertices of quads added earlier.
		int baseIndex = vertices.Count;
		vertices.AddRange(quadVertices);
		uv.Add(new Vector2(0f, 0f));
		uv.Add(new Vector2(0f, 1f));
		uv.Add(new Vector2(1f, 0f));
		uv.Add(new Vector2(1f, 1f));
		
		// The last two triangles repeat the first two with reversed winding, so the quad shows
		// from both sides.
		int[] quadTriangles = {	baseIndex + 0, baseIndex + 1, baseIndex + 2,
						baseIndex + 1, baseIndex + 3, baseIndex + 2,
						baseIndex + 0, baseIndex + 2, baseIndex + 1,
						baseIndex + 1, baseIndex + 2, baseIndex + 3};
		triangles.AddRange(quadTriangles);
	}
	/// <summary>
	/// 构造火光mesh
	/// </summary>
	private void CreateFireMesh()
	{
		mesh.Clear();
		vertices.Clear();
		uv.Clear();
		triangles.Clear();
		
		// The enum value sets the scale: Fire gives 1 by 1, MediumFire 2 by 2, and BigFire height
		// 3 and width 9.
		int height = (int)type + 1;
		int width = height;
		if(type == MeshType.BigFire)
		{
			width = height*height;
		}
		
		// Runs along one diagonal of the xz square, while pathRight runs along the other, crossing
		// it at right angles.
		Vector3 [] path = {
							new Vector3(-1f*width, 0f*height, +1f*width),
							new Vector3(-1f*width, 2f*height, +1f*width),
							new Vector3( 1f*width, 0f*height, -1f*width),
							new Vector3( 1f*width, 2f*height, -1f*width) };
		CreateDoubleFace(path);
		
		Vector3[] pathRight = {
							new Vector3(-1f*width, 0f*height, -1f*width),
							new Vector3(-1f*width, 2f*height, -1f*width),
							new Vector3( 1f*width, 0f*height, +1f*width),
							new Vector3( 1f*width, 2f*height, +1f*width) };
		CreateDoubleFace(pathRight);
		// Vertices are set before triangles, so the triangle indices point at vertices that
		// already exist.
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
	}
	#endregion
	#region event
	private void OnEnable()
	{
		if(mesh == null)
		{
			mesh = new Mesh();
			GetComponent<MeshFilter>().mesh = mesh;
		}
		Refresh();
	}
	#endregion
	#region public
	/// <summary>
	/// 获取mesh
	/// </summary>
	/// <returns></returns>
	public Mesh GetMesh()
	{
		return mesh;
	}
	public void Refresh()
	{
		CreateFireMesh();
	}
	#endregion
}
