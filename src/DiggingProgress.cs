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
		base.gameObject.SetActive(true);
	}

	public void Stop()
	{
		this.isPlaying = false;
		this.progress = 0f;
		base.gameObject.SetActive(false);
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
		base.transform.position = hitPoint;
	}

	/// <summary>
	/// 0 to 1; bedrock's negative hardness gives a falling value, shown as none.
	/// </summary>
	public void SetProgress(float progress)
	{
		this.progress = Mathf.Clamp01(progress);
	}
}
