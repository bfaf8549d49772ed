// Stand-in for UnityEngine.Material: keeps its shader, colour and named properties; renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		// Each change replaces a dictionary instead of editing it, so a copy made by Instantiate never shares edits.
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;

		// The Renderer that made this copy through its material getter.
		internal Renderer owner;

		public Material()
		{
			SetColor("_Color", Color.white);
		}

		public Material(Shader shader) : this()
		{
			this.shader = shader;
			if (shader != null)
			{
				name = shader.name;
			}
		}

		public Material(Material source)
		{
			CopyFrom(source);
		}

		/// <summary>Takes the shader and every property of the source, as Unity's copy constructor does.</summary>
		public void CopyFrom(Material source)
		{
			name = source.name;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetFloat(string propertyName, float value)
		{
			Dictionary<string, float> next = new Dictionary<string, float>(floats);
			next[propertyName] = value;
			floats = next;
		}

		public void SetColor(string propertyName, Color value)
		{
			Dictionary<string, Color> next = new Dictionary<string, Color>(colors);
			next[propertyName] = value;
			colors = next;
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : new Color(0f, 0f, 0f, 0f);
		}
	}
}
