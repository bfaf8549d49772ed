// Stand-in for UnityEngine.Animation (legacy): plays named one-second clips; any name is accepted (its clip is made on first use).
// State times advance with Time.time (on Update and lazily whenever a state is read), so IsPlaying ends after a clip that plays once.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private List<AnimationState> m_States = new List<AnimationState>();
		// The component that built m_States; a copy made by Instantiate rebuilds its own list first.
		private int m_StatesOwner;
		private float m_LastTime = -1f;

		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;

		private List<AnimationState> States
		{
			get
			{
				if (m_StatesOwner != GetInstanceID())
				{
					List<AnimationState> own = new List<AnimationState>();
					foreach (AnimationState state in m_States)
					{
						own.Add(state.CopyFor(this));
					}
					m_States = own;
					m_StatesOwner = GetInstanceID();
				}
				return m_States;
			}
		}

		private void Update()
		{
			Advance();
		}

		// Moves every playing state on by the game time since the last call; nothing moves while the
		// component is disabled or its object inactive.
		internal void Advance()
		{
			float now = Time.time;
			if (m_LastTime < 0f)
			{
				m_LastTime = now;
				return;
			}
			float delta = now - m_LastTime;
			m_LastTime = now;
			if (delta <= 0f || !enabled || destroyed || gameObject == null || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (AnimationState state in States)
			{
				state.Step(delta);
			}
		}

		private AnimationState Find(string name)
		{
			foreach (AnimationState state in States)
			{
				if (state.name == name)
				{
					return state;
				}
			}
			return null;
		}

		// The state of that name, made with a one-second clip when it is new.
		private AnimationState GetOrAdd(string name)
		{
			AnimationState state = Find(name);
			if (state == null)
			{
				AnimationClip newClip = (clip != null && clip.name == name) ? clip : new AnimationClip(name);
				state = new AnimationState(this, newClip, name);
				States.Add(state);
			}
			return state;
		}

		/// <summary>Adds a clip under a name, as the inspector's list of clips does.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			if (Find(newName) == null)
			{
				States.Add(new AnimationState(this, clip, newName));
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				Advance();
				return GetOrAdd(name);
			}
		}

		public bool IsPlaying(string name)
		{
			Advance();
			AnimationState state = Find(name);
			return state != null && state.EnabledNow;
		}

		/// <summary>Plays the default clip (one named "default" is made when none is set).</summary>
		public bool Play()
		{
			if (clip == null)
			{
				clip = new AnimationClip("default");
			}
			return Play(clip.name);
		}

		/// <summary>Starts the state (a playing state goes on from its time) and stops the others in its layer.</summary>
		public bool Play(string animation)
		{
			Advance();
			AnimationState state = GetOrAdd(animation);
			StopOthersInLayer(state);
			state.weight = 1f;
			state.StartNow();
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		private void StopOthersInLayer(AnimationState keep)
		{
			foreach (AnimationState state in States)
			{
				if (state != keep && state.layer == keep.layer)
				{
					state.StopNow();
				}
			}
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			Advance();
			foreach (AnimationState state in States)
			{
				state.StopNow();
			}
		}

		public void Stop(string name)
		{
			Advance();
			AnimationState state = Find(name);
			if (state != null)
			{
				state.StopNow();
			}
		}
	}
}
