using UnityEngine;

/// <summary>
/// Plays the game's sounds: buttons, digging, eating, magic, creatures and dungeon music.
/// </summary>
public class AudioManager : MonoInstance<AudioManager>
{
	public void PlayAnimalAudio(AudioClip clip)
	{
		throw new System.NotImplementedException();
	}

	public void PlayArrowShootAudio()
	{
		throw new System.NotImplementedException();
	}

	public void PlayBlockInterface()
	{
		throw new System.NotImplementedException();
	}

	public void PlayBlockWater()
	{
		throw new System.NotImplementedException();
	}

	public void PlayButtonSound()
	{
		throw new System.NotImplementedException();
	}

	public void PlayDigAudio(Block.DiggingType material)
	{
		throw new System.NotImplementedException();
	}

	public void PlayDigFinishAudio(Block.DiggingType material)
	{
		throw new System.NotImplementedException();
	}

	public void PlayEatAudio()
	{
		throw new System.NotImplementedException();
	}

	public void PlayMagicAudio(GainType type)
	{
		throw new System.NotImplementedException();
	}

	public void PlayMagicAudio(ProjectileType type)
	{
		throw new System.NotImplementedException();
	}

	public void PlayPickUpAudio()
	{
		throw new System.NotImplementedException();
	}

	public void StopDigAudio()
	{
		throw new System.NotImplementedException();
	}

	public void StopDungeonMusic()
	{
		throw new System.NotImplementedException();
	}

	public void StopEatAudio()
	{
		throw new System.NotImplementedException();
	}
}
