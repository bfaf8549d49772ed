// Stand-in for UnityEngine.Mesh: keeps its vertex arrays and triangle lists (per sub-mesh) and computes normals and bounds; draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector3[] m_Normals = new Vector3[0];
		private Vector4[] m_Tangents = new Vector4[0];
		private Vector2[] m_UV = new Vector2[0];
		private Vector2[] m_UV2 = new Vector2[0];
		private Color[] m_Colors = new Color[0];
		private List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
		private Bounds m_Bounds;
		private bool m_Dynamic;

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
			set
			{
				m_Vertices = Copy(value);
				RecalculateBounds();
			}
		}

		public Vector3[] normals
		{
			get { return Copy(m_Normals); }
			set { m_Normals = Copy(value); }
		}

		public Vector4[] tangents
		{
			get { return Copy(m_Tangents); }
			set { m_Tangents = Copy(value); }
		}

		public Vector2[] uv
		{
			get { return Copy(m_UV); }
			set { m_UV = Copy(value); }
		}

		public Vector2[] uv2
		{
			get { return Copy(m_UV2); }
			set { m_UV2 = Copy(value); }
		}

		public Color[] colors
		{
			get { return Copy(m_Colors); }
			set { m_Colors = Copy(value); }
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
					RecalculateBounds();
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

		public Bounds bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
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
				RecalculateBounds();
			}
		}

		public int[] GetTriangles(int submesh)
		{
			if (submesh < 0 || submesh >= m_SubMeshes.Count)
			{
				throw new ArgumentOutOfRangeException("submesh");
			}
			return Copy(m_SubMeshes[submesh]);
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_Tangents = new Vector4[0];
			m_UV = new Vector2[0];
			m_UV2 = new Vector2[0];
			m_Colors = new Color[0];
			m_SubMeshes = new List<int[]> { new int[0] };
			m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = m_Vertices[0];
			Vector3 max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			m_Bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>Area-weighted face normals summed per vertex, then normalized.</summary>
		public void RecalculateNormals()
		{
			Vector3[] result = new Vector3[m_Vertices.Length];
			foreach (int[] sub in m_SubMeshes)
			{
				for (int i = 0; i + 2 < sub.Length; i += 3)
				{
					Vector3 a = m_Vertices[sub[i]];
					Vector3 b = m_Vertices[sub[i + 1]];
					Vector3 c = m_Vertices[sub[i + 2]];
					Vector3 n = Vector3.Cross(b - a, c - a);
					result[sub[i]] += n;
					result[sub[i + 1]] += n;
					result[sub[i + 2]] += n;
				}
			}
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = result[i].normalized;
			}
			m_Normals = result;
		}

		/// <summary>A copy with its own arrays (used when a MeshFilter instances a shared mesh).</summary>
		internal Mesh Duplicate()
		{
			Mesh copy = new Mesh();
			copy.name = name + " Instance";
			copy.m_Vertices = Copy(m_Vertices);
			copy.m_Normals = Copy(m_Normals);
			copy.m_Tangents = Copy(m_Tangents);
			copy.m_UV = Copy(m_UV);
			copy.m_UV2 = Copy(m_UV2);
			copy.m_Colors = Copy(m_Colors);
			copy.m_SubMeshes = new List<int[]>();
			foreach (int[] sub in m_SubMeshes)
			{
				copy.m_SubMeshes.Add(Copy(sub));
			}
			copy.m_Bounds = m_Bounds;
			copy.m_Dynamic = m_Dynamic;
			return copy;
		}

		public void MarkDynamic()
		{
			m_Dynamic = true;
		}

		public void Optimize()
		{
		}
	}
}
