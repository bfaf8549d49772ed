// Stand-in for UnityEngine.Shader: a named placeholder; Find returns one shared object per name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			lock (shaders)
			{
				Shader shader;
				if (!shaders.TryGetValue(name, out shader))
				{
					shader = new Shader();
					shader.name = name;
					shaders[name] = shader;
				}
				return shader;
			}
		}
	}
}
