// Stand-in for UnityEngine.AudioSource: keeps its clip and settings and remembers whether it plays; plays no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool m_Playing;

		public AudioClip clip;
		public bool loop;

		/// <summary>Set by Play and cleared by Stop and Pause; a disabled source or inactive object does not play.</summary>
		public bool isPlaying
		{
			get { return m_Playing && enabled && !destroyed && gameObject.activeInHierarchy; }
		}

		public void Play()
		{
			// Like Unity, a disabled source refuses to play (Unity also warns).
			if (enabled && gameObject.activeInHierarchy)
			{
				m_Playing = true;
			}
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
