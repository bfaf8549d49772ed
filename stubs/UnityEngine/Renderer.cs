// Stand-in for UnityEngine.Renderer: keeps enabled and its materials (material and materials copy any material this renderer did not make on get, as Unity does); draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_Materials = new Material[0];
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// The array is replaced, never changed in place, so a copied Renderer never shares edits.
		private void SetSlot(int index, Material value)
		{
			Material[] next = (Material[])m_Materials.Clone();
			next[index] = value;
			m_Materials = next;
		}

		private Material Instance(int index)
		{
			Material current = m_Materials[index];
			if (current == null)
			{
				current = new Material(Shader.Find("Diffuse"));
				current.owner = this;
				SetSlot(index, current);
			}
			else if (current.owner != this)
			{
				Material copy = new Material(current);
				copy.name = current.name + " (Instance)";
				copy.owner = this;
				SetSlot(index, copy);
				current = copy;
			}
			return current;
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}
				SetSlot(0, value);
			}
		}

		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
				{
					m_Materials = new Material[1];
				}
				return Instance(0);
			}
			// As in Unity, setting does not make the material this renderer's own: the next get
			// copies it unless this renderer made it.
			set { sharedMaterial = value; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}
}
