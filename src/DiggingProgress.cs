using UnityEngine;

/// <summary>
/// The progress mark shown on the block being dug.
/// </summary>
public class DiggingProgress : MonoBehaviour
{
	public float progress;

	private bool isPlaying;

	public void Play()
	{
		this.isPlaying = true;
	}

	public void Stop()
	{
		this.isPlaying = false;
		this.progress = 0f;
	}

	public bool IsPlaying()
	{
		return this.isPlaying;
	}

	/// <summary>
	/// Moves the mark onto the dug block at the hit point.
	/// </summary>
	public void ResetPosition(Vector3i blockPos, Vector3 hitPoint)
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// 0 to 1.
	/// </summary>
	public void SetProgress(float progress)
	{
		this.progress = progress;
	}
}
