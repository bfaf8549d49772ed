// Stand-in for UnityEngine.Texture2D: a texture placeholder that keeps its size and pixels and draws nothing.
using System;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private Color[] m_Pixels;
		// The texture that made m_Pixels; a copy made by Instantiate copies the array before its first edit.
		private int m_PixelsOwner;

		public TextureFormat format;
		public bool mipmap;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
			this.format = format;
			this.mipmap = mipmap;
		}

		private Color[] Pixels
		{
			get
			{
				int count = Math.Max(0, m_Width * m_Height);
				if (m_Pixels != null && m_PixelsOwner != GetInstanceID())
				{
					m_Pixels = (Color[])m_Pixels.Clone();
					m_PixelsOwner = GetInstanceID();
				}
				if (m_Pixels == null || m_Pixels.Length != count)
				{
					m_PixelsOwner = GetInstanceID();
					// New textures read as opaque white until pixels are set.
					m_Pixels = new Color[count];
					for (int i = 0; i < count; i++)
					{
						m_Pixels[i] = Color.white;
					}
				}
				return m_Pixels;
			}
		}

		private int Index(int x, int y)
		{
			// Coordinates outside the texture wrap or clamp like the sampler does.
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % m_Width) + m_Width) % m_Width;
				y = ((y % m_Height) + m_Height) % m_Height;
			}
			else
			{
				x = Mathf.Clamp(x, 0, m_Width - 1);
				y = Mathf.Clamp(y, 0, m_Height - 1);
			}
			return y * m_Width + x;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Width <= 0 || m_Height <= 0)
			{
				return Color.white;
			}
			return Pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_Width <= 0 || m_Height <= 0)
			{
				return;
			}
			Pixels[Index(x, y)] = color;
		}

		public Color[] GetPixels()
		{
			return (Color[])Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != m_Width * m_Height)
			{
				throw new ArgumentException("Array size must be at least width*height");
			}
			Array.Copy(colors, Pixels, colors.Length);
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}
	}
}
