// Stand-in for UnityEngine.Mesh: keeps its vertex arrays and triangle lists (per sub-mesh); draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector2[] m_UV = new Vector2[0];
		private Color[] m_Colors = new Color[0];
		private List<int[]> m_SubMeshes = new List<int[]> { new int[0] };

		// The MeshFilter whose own mesh this is (made by its mesh getter or given to its mesh setter).
		internal MeshFilter owner;

		// Like Unity, the getters hand out copies and the setters copy the caller's array; stored
		// arrays and lists are replaced, never changed in place, so a copy made by Instantiate shares no edits.
		private static T[] Copy<T>(T[] source)
		{
			return source == null ? new T[0] : (T[])source.Clone();
		}

		public Vector3[] vertices
		{
			get { return Copy(m_Vertices); }
			set { m_Vertices = Copy(value); }
		}

		public Vector2[] uv
		{
			get { return Copy(m_UV); }
			set { m_UV = Copy(value); }
		}

		public Color32[] colors32
		{
			get
			{
				Color32[] result = new Color32[m_Colors.Length];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = m_Colors[i];
				}
				return result;
			}
			set
			{
				int count = value == null ? 0 : value.Length;
				m_Colors = new Color[count];
				for (int i = 0; i < count; i++)
				{
					m_Colors[i] = value[i];
				}
			}
		}

		/// <summary>All sub-meshes' triangles in one list; setting it leaves a single sub-mesh.</summary>
		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				foreach (int[] sub in m_SubMeshes)
				{
					all.AddRange(sub);
				}
				return all.ToArray();
			}
			set
			{
				if (CheckIndices(value))
				{
					m_SubMeshes = new List<int[]> { Copy(value) };
				}
			}
		}

		public int subMeshCount
		{
			get { return m_SubMeshes.Count; }
			set
			{
				int count = Math.Max(1, value);
				List<int[]> next = new List<int[]>(m_SubMeshes);
				while (next.Count < count)
				{
					next.Add(new int[0]);
				}
				if (next.Count > count)
				{
					next.RemoveRange(count, next.Count - count);
				}
				m_SubMeshes = next;
			}
		}

		// Like Unity, bad index lists are refused with an error and the old triangles stay.
		private bool CheckIndices(int[] indices)
		{
			if (indices == null)
			{
				return true;
			}
			if (indices.Length % 3 != 0)
			{
				Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
				return false;
			}
			foreach (int index in indices)
			{
				if (index < 0 || index >= m_Vertices.Length)
				{
					Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + indices.Length + ", VertexCount: " + m_Vertices.Length);
					return false;
				}
			}
			return true;
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			if (submesh < 0 || submesh >= m_SubMeshes.Count)
			{
				throw new ArgumentOutOfRangeException("submesh");
			}
			if (CheckIndices(triangles))
			{
				List<int[]> next = new List<int[]>(m_SubMeshes);
				next[submesh] = Copy(triangles);
				m_SubMeshes = next;
			}
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_UV = new Vector2[0];
			m_Colors = new Color[0];
			m_SubMeshes = new List<int[]> { new int[0] };
		}

		/// <summary>A copy with its own arrays (used when a MeshFilter instances a shared mesh).</summary>
		internal Mesh Duplicate()
		{
			Mesh copy = new Mesh();
			copy.name = name + " Instance";
			copy.m_Vertices = Copy(m_Vertices);
			copy.m_UV = Copy(m_UV);
			copy.m_Colors = Copy(m_Colors);
			copy.m_SubMeshes = new List<int[]>();
			foreach (int[] sub in m_SubMeshes)
			{
				copy.m_SubMeshes.Add(Copy(sub));
			}
			return copy;
		}
	}
}
