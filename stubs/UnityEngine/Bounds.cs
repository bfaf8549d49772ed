// Stand-in for UnityEngine.Bounds: an axis-aligned box given by centre and size.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 min
		{
			get { return m_Center - m_Extents; }
		}

		public Vector3 max
		{
			get { return m_Center + m_Extents; }
		}

		public override string ToString()
		{
			return String.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
