// Stand-in for UnityEngine.WWW: reads a local file at once ("file://" URL, plain path, or an APK "jar:file://...!/assets/x" URL mapped to the streaming-assets folder, the project's src/StreamingAssets/ copied next to the binaries); no network.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private byte[] m_Bytes = new byte[0];

		// A file that is missing or can't be read gives no bytes.
		public WWW(string url)
		{
			string path = LocalPath(url);
			if (path != null && File.Exists(path))
			{
				try
				{
					m_Bytes = File.ReadAllBytes(path);
				}
				catch (Exception)
				{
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

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public void Dispose()
		{
		}
	}
}
