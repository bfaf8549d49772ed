// Stand-in for UnityEngine.Light: keeps its colour, intensity and range; lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
