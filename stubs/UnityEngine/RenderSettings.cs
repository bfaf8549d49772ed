// Stand-in for UnityEngine.RenderSettings: the scene's fog and ambient light settings, kept as values.
namespace UnityEngine
{
	public sealed class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
