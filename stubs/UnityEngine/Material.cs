// Stand-in for UnityEngine.Material: keeps its shader, colour, textures and named properties; renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		// Each change replaces a dictionary instead of editing it, so a copy made by Instantiate never shares edits.
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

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
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string propertyName, float value)
		{
			Dictionary<string, float> next = new Dictionary<string, float>(floats);
			next[propertyName] = value;
			floats = next;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0f;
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

		public void SetVector(string propertyName, Vector4 value)
		{
			Dictionary<string, Vector4> next = new Dictionary<string, Vector4>(vectors);
			next[propertyName] = value;
			vectors = next;
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 value;
			return vectors.TryGetValue(propertyName, out value) ? value : new Vector4(0f, 0f, 0f, 0f);
		}

		public void SetTexture(string propertyName, Texture value)
		{
			Dictionary<string, Texture> next = new Dictionary<string, Texture>(textures);
			next[propertyName] = value;
			textures = next;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture value;
			return textures.TryGetValue(propertyName, out value) ? value : null;
		}
	}
}
