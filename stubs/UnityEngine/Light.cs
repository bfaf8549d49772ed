// Stand-in for UnityEngine.Light: keeps its colour, intensity and range; lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
	}
}
