using UnityEngine;

/// <summary>
/// Player input in the game scene. The tutorial switches each kind of input on and off.
/// </summary>
public class InputHandler : MonoBehaviour
{
	public bool isRotatable = true;
	public bool isMovable = true;
	public bool isInteractable = true;
	public bool isDiggable = true;

	/// <summary>
	/// Jump button released over the button.
	/// </summary>
	public void OnBtUp()
	{
		throw new System.NotImplementedException();
	}

	public void OnBtDown(bool isPressed)
	{
		throw new System.NotImplementedException();
	}

	public void OnBtCancel()
	{
		throw new System.NotImplementedException();
	}
}
