// Stand-in for UnityEngine.AudioSource: keeps its clip and settings and remembers whether it plays; plays no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool m_Playing;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;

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

		public void Pause()
		{
			m_Playing = false;
		}

		/// <summary>A one-shot sound does not change isPlaying here.</summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
