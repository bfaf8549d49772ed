// Stand-in for UnityEngine.WWW: reads a local file at once ("file://" URL, plain path, or an APK "jar:file://...!/assets/x" URL mapped to the streaming-assets folder); no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private readonly string m_Url;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;

		public WWW(string url)
		{
			m_Url = url;
			string path = LocalPath(url);
			if (path == null)
			{
				m_Error = "Only local files can be read: " + url;
			}
			else if (!File.Exists(path))
			{
				m_Error = "Couldn't open file " + path;
			}
			else
			{
				try
				{
					m_Bytes = File.ReadAllBytes(path);
				}
				catch (Exception e)
				{
					m_Error = e.Message;
				}
			}
		}

		// The file a URL names, or null for a non-local URL.
		private static string LocalPath(string url)
		{
			if (url == null)
			{
				return null;
			}
			const string assets = "!/assets/";
			int inApk = url.IndexOf(assets, StringComparison.Ordinal);
			if (url.StartsWith("jar:file://", StringComparison.Ordinal) && inApk >= 0)
			{
				string rest = Uri.UnescapeDataString(url.Substring(inApk + assets.Length));
				return Path.Combine(Application.streamingAssetsPath, rest);
			}
			if (url.StartsWith("file://", StringComparison.Ordinal))
			{
				return Uri.UnescapeDataString(url.Substring("file://".Length));
			}
			if (url.Contains("://"))
			{
				return null;
			}
			return url;
		}

		public string url
		{
			get { return m_Url; }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		/// <summary>The bytes as UTF-8 text without a byte-order mark.</summary>
		public string text
		{
			get
			{
				string result = Encoding.UTF8.GetString(m_Bytes);
				return result.Length > 0 && result[0] == '\uFEFF' ? result.Substring(1) : result;
			}
		}

		/// <summary>Null when the file was read.</summary>
		public string error
		{
			get { return m_Error; }
		}

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		public void Dispose()
		{
		}
	}
}
