using UnityEngine;

/// <summary>
/// The scene object of one chunk: turns the mesh data built for the chunk into its mesh, one
/// sub-mesh per block atlas drawn with that atlas's material (liquids and glass have atlases of
/// their own).
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class ChunkGameObject : MonoBehaviour
{
	/// <summary>
	/// Where the object goes once the new mesh is shown (scene coordinates): the chunk's corner
	/// relative to World.centerAxis. The caller moves the object there (Map.GenMesh).
	/// </summary>
	public Vector3 newPos;

	private Mesh mesh;

	/// <summary>
	/// Main thread only: makes the mesh from what MeshGenerator.GenMesh built last for the chunk;
	/// keeps the old mesh when nothing new was built.
	/// </summary>
	public void CreateFromChunk(Chunk chunk)
	{
		Vector3i centerAxis = MonoInstance<World>.instance != null ? MonoInstance<World>.instance.centerAxis : Vector3i.Zero;
		newPos = new Vector3((chunk.chunkX << 4) - centerAxis.x, -centerAxis.y, (chunk.chunkZ << 4) - centerAxis.z);
		MeshGenerator.MeshData data = MeshGenerator.TakeMeshData(chunk);
		if (data == null)
		{
			return;
		}
		if (mesh == null)
		{
			mesh = new Mesh();
			GetComponent<MeshFilter>().mesh = mesh;
		}
		mesh.Clear();
		mesh.vertices = data.vertices.ToArray();
		mesh.uv = data.uv.ToArray();
		mesh.colors32 = data.colors.ToArray();
		int count = 0;
		foreach (var triangles in data.triangles)
		{
			if (triangles.Count > 0)
			{
				count++;
			}
		}
		mesh.subMeshCount = count;
		Material[] materials = new Material[count];
		BlockMaterialController controller = MonoInstance<BlockMaterialController>.instance;
		int sub = 0;
		for (int atlas = 0; atlas < data.triangles.Count; atlas++)
		{
			if (data.triangles[atlas].Count > 0)
			{
				mesh.SetTriangles(data.triangles[atlas].ToArray(), sub);
				if (controller != null && controller.materials != null && atlas < controller.materials.Length)
				{
					materials[sub] = controller.materials[atlas];
				}
				sub++;
			}
		}
		renderer.sharedMaterials = materials;
	}
}
