// Stand-in for UnityEngine.Camera: keeps its settings and does the real projection math (perspective or orthographic) between world, viewport and screen; renders nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Every camera made, in creation order (destroyed ones are dropped when main looks).
		private static readonly List<Camera> cameras = new List<Camera>();

		private float m_Aspect = -1f;

		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		public Camera()
		{
			lock (cameras)
			{
				cameras.Add(this);
			}
		}

		/// <summary>The Unity 4 name of fieldOfView.</summary>
		public float fov
		{
			get { return fieldOfView; }
			set { fieldOfView = value; }
		}

		/// <summary>Width over height: the screen's unless set.</summary>
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / pixelHeight; }
			set { m_Aspect = value; }
		}

		public int pixelWidth
		{
			get { return Math.Max(1, Screen.width); }
		}

		public int pixelHeight
		{
			get { return Math.Max(1, Screen.height); }
		}

		// Enabled, on an active object of the scene (not a prefab).
		private bool Usable
		{
			get { return enabled && !destroyed && (object)m_gameObject != null && !m_gameObject.IsPrefab && m_gameObject.activeInHierarchy; }
		}

		/// <summary>The first enabled camera tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				Camera[] all;
				lock (cameras)
				{
					cameras.RemoveAll(c => c.destroyed);
					all = cameras.ToArray();
				}
				foreach (Camera c in all)
				{
					if (!c.Usable)
					{
						continue;
					}
					if (c.gameObject.CompareTag("MainCamera"))
					{
						return c;
					}
					if (first == null)
					{
						first = c;
					}
				}
				return first;
			}
		}

		/// <summary>The Unity 4 name of main.</summary>
		public static Camera mainCamera
		{
			get { return main; }
		}

		// Half the view size at distance 1 (perspective) or the half size itself (orthographic).
		private float HalfHeight
		{
			get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		// Camera space: x right, y up, z along the view direction (the transform's forward).
		private Vector3 ToCameraSpace(Vector3 world)
		{
			return Quaternion.Inverse(transform.rotation) * (world - transform.position);
		}

		private Vector3 ToWorld(Vector3 local)
		{
			return transform.position + transform.rotation * local;
		}

		/// <summary>Viewport is (0,0) bottom left to (1,1) top right; z is the distance along the view direction.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = ToCameraSpace(position);
			float halfH = HalfHeight;
			float halfW = halfH * aspect;
			float scale = orthographic ? 1f : local.z;
			if (scale == 0f)
			{
				scale = 1e-7f;
			}
			float nx = local.x / (scale * halfW);
			float ny = local.y / (scale * halfH);
			return new Vector3((nx + 1f) * 0.5f, (ny + 1f) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeight;
			float halfW = halfH * aspect;
			float scale = orthographic ? 1f : position.z;
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfW * scale, (position.y * 2f - 1f) * halfH * scale, position.z);
			return ToWorld(local);
		}

		/// <summary>A ray from the near plane through the viewport point.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic)
			{
				return new Ray(near, transform.rotation * Vector3.forward);
			}
			return new Ray(near, near - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0f));
		}
	}
}
