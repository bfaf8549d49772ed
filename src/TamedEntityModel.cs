using UnityEngine;

/// <summary>
/// Preview model of a mount on the mount tab, drawn normally once unlocked and as a shadow before.
/// </summary>
public class TamedEntityModel : MonoBehaviour
{
	public Renderer[] modelRenderers;
	public Material normalMaterial;
	public Material shadowMaterial;

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public void SetNormal()
	{
		SetMaterial(normalMaterial);
	}

	public void SetShadowed()
	{
		SetMaterial(shadowMaterial);
	}

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}

	private void SetMaterial(Material material)
	{
		for (int i = 0; i < modelRenderers.Length; i++)
		{
			modelRenderers[i].sharedMaterial = material;
		}
	}
}
