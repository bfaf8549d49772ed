using UnityEngine;

/// <summary>
/// The scene object of one chunk: turns the mesh data built for the chunk into its meshes.
/// </summary>
public class ChunkGameObject : MonoBehaviour
{
	/// <summary>
	/// Where the object goes once the new mesh is shown (scene coordinates).
	/// </summary>
	public Vector3 newPos;

	public void CreateFromChunk(Chunk chunk)
	{
		throw new System.NotImplementedException();
	}
}
