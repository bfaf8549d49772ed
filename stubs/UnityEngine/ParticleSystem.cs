// Stand-in for UnityEngine.ParticleSystem (Unity 4 API): emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}

		/// <summary>Removes the emitted particles; there are none here.</summary>
		public void Clear()
		{
		}
	}
}
