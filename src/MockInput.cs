using UnityEngine;

/// <summary>
/// Input that the tutorial plays for the player: a touch held at one screen position.
/// </summary>
public class MockInput
{
	public bool isStaying;
	public Vector2 stayPosition;

	public void SetStayPosition(Vector2 position)
	{
		this.stayPosition = position;
		this.isStaying = true;
	}

	public void CancelInput()
	{
		this.isStaying = false;
	}
}
