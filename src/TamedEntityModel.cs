using UnityEngine;

/// <summary>
/// Preview model of a mount on the mount tab, drawn normally once unlocked and as a shadow before.
/// </summary>
public class TamedEntityModel : MonoBehaviour
{
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public void SetNormal()
	{
		throw new System.NotImplementedException();
	}

	public void SetShadowed()
	{
		throw new System.NotImplementedException();
	}

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}
}
