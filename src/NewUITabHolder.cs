/*
 * Switches between tab pages and their buttons. SetSelect refuses a level-limited tab with an
 * error message. Otherwise it shows the chosen page with its title, hides the others, updates
 * every button's selected and level-limited look, and reports the change through eventChangeTab.
 */
using UnityEngine;

public class NewUITabHolder : MonoBehaviour
{
	public delegate void EventChangeTab(int fromIndex, int toIndex);

	public NewUITabBase[] uiTabs;

	public TabButtonEntry[] btTabs;

	public int currentSelect;

	public EventChangeTab eventChangeTab;

	public string[] TitleName;

	public UILabel Title;

	public NewUITabBase[] uitabs;

	public void InstanceItems()
	{
		for (int i = 0; i < uiTabs.Length; i++)
		{
			uiTabs[i].InstanceItems();
		}
	}

	public void SetSelect(int index)
	{
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		// The check runs before currentSelect changes, so a refused click leaves the current tab
		// open.
		if (uiTabs != null && index < uiTabs.Length && uiTabs[index].IsLevelLimited())
		{
			MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(uiTabs[index].GetErrorMessage());
			return;
		}
		int lastSelect = currentSelect;
		currentSelect = index;
		// The loop runs over btTabs, so uiTabs and TitleName are indexed by button position.
		for (int i = 0; i < btTabs.Length; i++)
		{
			if (i == currentSelect)
			{
				if (uiTabs.Length > 0)
				{
					uiTabs[i].Show();
					Title.text = TitleName[i];
				}
				btTabs[i].SetSelected();
			}
			else
			{
				if (uiTabs.Length > 0)
				{
					uiTabs[i].Hide();
				}
				btTabs[i].SetUnselected();
			}
			if (uiTabs != null && i < uiTabs.Length && uiTabs[i].IsLevelLimited())
			{
				btTabs[i].SetLevelLimited(true);
			}
			else
			{
				btTabs[i].SetLevelLimited(false);
			}
		}
		if (eventChangeTab != null)
		{
			// Passes the previous and the new index, for example (0, 2) when moving from the first
			// tab to the third.
			eventChangeTab(lastSelect, currentSelect);
		}
	}
}
