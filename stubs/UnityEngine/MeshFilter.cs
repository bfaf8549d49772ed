// Stand-in for UnityEngine.MeshFilter: holds the mesh of its GameObject; mesh makes a private copy of a shared mesh on first get, as Unity does.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
				{
					m_Mesh = new Mesh();
					m_Mesh.owner = this;
				}
				else if (m_Mesh.owner != this)
				{
					m_Mesh = m_Mesh.Duplicate();
					m_Mesh.owner = this;
				}
				return m_Mesh;
			}
			set
			{
				// A mesh given here is used as it is (later gets return the same object).
				m_Mesh = value;
				if (value != null && value.owner == null)
				{
					value.owner = this;
				}
			}
		}
	}
}
