// Stand-in for UnityEngine.AnimationState: one clip's playback in an Animation (enabled, time, speed, weight, layer, wrap); its time advances with game time while enabled.
namespace UnityEngine
{
	public class AnimationState
	{
		internal Animation animation;
		private bool m_Enabled;
		private float m_Time;
		private float m_Speed = 1f;

		public string name;
		public AnimationClip clip;
		public float weight;
		public int layer;
		public WrapMode wrapMode;

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			this.animation = animation;
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		internal AnimationState CopyFor(Animation owner)
		{
			AnimationState copy = (AnimationState)MemberwiseClone();
			copy.animation = owner;
			return copy;
		}

		public float length
		{
			get { return clip.length; }
		}

		/// <summary>An enabled state plays: its time advances.</summary>
		public bool enabled
		{
			get
			{
				animation.Advance();
				return m_Enabled;
			}
			set
			{
				animation.Advance();
				m_Enabled = value;
			}
		}

		public float time
		{
			get
			{
				animation.Advance();
				return m_Time;
			}
			set
			{
				animation.Advance();
				m_Time = value;
			}
		}

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}

		public float speed
		{
			get { return m_Speed; }
			set
			{
				animation.Advance();
				m_Speed = value;
			}
		}

		// Called by the Animation with the game time that passed; a clip that plays once stops at
		// its end and rewinds, as in Unity.
		internal void Step(float deltaTime)
		{
			if (!m_Enabled)
			{
				return;
			}
			m_Time += deltaTime * m_Speed;
			WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : animation.wrapMode;
			if (mode == WrapMode.Default || mode == WrapMode.Once)
			{
				if ((m_Speed >= 0f && m_Time >= length) || (m_Speed < 0f && m_Time <= 0f))
				{
					m_Enabled = false;
					m_Time = 0f;
				}
			}
		}

		// Disabled and rewound (Animation.Stop).
		internal void StopNow()
		{
			m_Enabled = false;
			m_Time = 0f;
		}

		internal bool EnabledNow
		{
			get { return m_Enabled; }
		}

		internal void StartNow()
		{
			m_Enabled = true;
		}
	}
}
