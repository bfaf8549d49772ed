// Stand-in for UnityEngine.AudioClip: a sound placeholder one second long; it holds no samples.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
