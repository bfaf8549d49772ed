// Stand-in for UnityEngine.ParticleSystem (Unity 4 API): remembers whether it plays and its emission settings; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool m_Playing;

		public bool enableEmission = true;
		public float emissionRate = 10f;

		/// <summary>Set by Play, cleared by Stop.</summary>
		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		/// <summary>Removes the emitted particles; there are none here.</summary>
		public void Clear()
		{
		}
	}
}
