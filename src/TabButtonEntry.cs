using UnityEngine;

/// <summary>
/// A tab button of the package window: its sprite shows whether the tab is selected, and a lock
/// shows while the player's level keeps the tab closed.
/// </summary>
public class TabButtonEntry : MonoBehaviour
{
	public UISprite imgTab;
	public GameObject ojLock;

	public string normalSpriteName;
	public string selectedSpriteName;

	public void SetSelected()
	{
		imgTab.spriteName = selectedSpriteName;
	}

	public void SetUnselected()
	{
		imgTab.spriteName = normalSpriteName;
	}

	public void SetLevelLimited(bool isLimited)
	{
		NGUITools.SetActive(ojLock, isLimited);
	}
}
