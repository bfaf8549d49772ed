using UnityEngine;

/// <summary>
/// Plays the game's sounds: buttons, digging, eating, magic, creatures and dungeon music. Short
/// sounds go to their source and replace what it played; digging and eating loop until stopped.
/// </summary>
public class AudioManager : MonoInstance<AudioManager>
{
	public AudioSource buttonSource;
	public AudioSource effectSource;
	public AudioSource animalSource;
	public AudioSource digSource;
	public AudioSource eatSource;
	public AudioSource musicSource;

	public AudioClip buttonClip;
	public AudioClip blockInterfaceClip;
	public AudioClip blockWaterClip;
	public AudioClip arrowShootClip;
	public AudioClip pickUpClip;
	public AudioClip eatClip;
	/// <summary>
	/// Indexed by Block.DiggingType.
	/// </summary>
	public AudioClip[] digClips;
	public AudioClip[] digFinishClips;
	/// <summary>
	/// Indexed by ProjectileType and by GainType.
	/// </summary>
	public AudioClip[] projectileMagicClips;
	public AudioClip[] gainMagicClips;

	private static void Play(AudioSource source, AudioClip clip, bool loop)
	{
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}

	public void PlayAnimalAudio(AudioClip clip)
	{
		Play(animalSource, clip, false);
	}

	public void PlayArrowShootAudio()
	{
		Play(effectSource, arrowShootClip, false);
	}

	public void PlayBlockInterface()
	{
		Play(effectSource, blockInterfaceClip, false);
	}

	public void PlayBlockWater()
	{
		Play(effectSource, blockWaterClip, false);
	}

	public void PlayButtonSound()
	{
		Play(buttonSource, buttonClip, false);
	}

	/// <summary>
	/// Loops the digging sound of the material; a dig that goes on keeps it running.
	/// </summary>
	public void PlayDigAudio(Block.DiggingType material)
	{
		AudioClip clip = digClips[(int)material];
		if (digSource.isPlaying && digSource.clip == clip)
		{
			return;
		}
		Play(digSource, clip, true);
	}

	public void PlayDigFinishAudio(Block.DiggingType material)
	{
		StopDigAudio();
		Play(effectSource, digFinishClips[(int)material], false);
	}

	public void PlayEatAudio()
	{
		Play(eatSource, eatClip, true);
	}

	public void PlayMagicAudio(GainType type)
	{
		Play(effectSource, gainMagicClips[(int)type], false);
	}

	public void PlayMagicAudio(ProjectileType type)
	{
		Play(effectSource, projectileMagicClips[(int)type], false);
	}

	public void PlayPickUpAudio()
	{
		Play(effectSource, pickUpClip, false);
	}

	public void StopDigAudio()
	{
		digSource.Stop();
	}

	public void StopDungeonMusic()
	{
		musicSource.Stop();
	}

	public void StopEatAudio()
	{
		eatSource.Stop();
	}
}
