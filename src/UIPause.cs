/*
 * Pause screen that lists the active missions as quest entries in a scroll view. Show makes the
 * panel visible, grows the entry pool if needed and refreshes it. RefreshQuests fills one entry
 * per mission and hides the rest. FinishMission maps a clicked entry back to its mission by
 * position, so the entry order must match the mission list order. In the tutorial the skip button
 * is hidden while this screen is open and shown again on Hide.
 */
using UnityEngine;

public class UIPause : MonoBehaviour {
	public UIPanel uiPanel;
	public Transform firstItemPos;
	public Vector2 itemPosOffset;
	public GameObject prefabItem;
	
	public UIScrollView itemScrollView;
	
	public UIQuestEntry[] questEntrys;
	
	public GameObject btSkip;
	
	public void FinishMission(UIQuestEntry questEntry){
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		System.Collections.Generic.List<TopologyNode> missions = MonoInstance<MissionController>.instance.ActivedMission;
		int activeNum = 0;
		for (int i = 0; i < questEntrys.Length; i++){
			if (questEntrys[i].gameObject.active){
				activeNum++;
			}
		}
		// A mission is finished only when the number of active entries equals the mission count.
		// For example, 4 missions and 6 entries with 4 active passes the check, but 4 missions
		// with 5 active entries finishes nothing.
		if (missions != null && questEntrys != null && 
			questEntrys.Length >= missions.Count && missions.Count == activeNum){
			for (int i = 0; i < questEntrys.Length; i++){
				if (questEntrys[i] == questEntry){
					if (i < missions.Count){
						missions[i].mission.OnFinish();
					}
					break;
				}
			}
		}
	}
	
	public void Hide(){
		if (MonoInstance<World>.instance.isTutorial)
		{
			NGUITools.SetActive(btSkip, true);
		}

		NGUITools.SetActive(this.gameObject, false);
		Platform.CloseFeatureView();
		MonoInstance<GameSceneController>.instance.adDisplayManager.ShowFullScreenAd(false);
	}
	
	#region SpawnInstance
	private void InstanceItems(){
		System.Collections.Generic.List<TopologyNode> missions = MonoInstance<MissionController>.instance.ActivedMission;
		if (missions != null){
			if (questEntrys == null || questEntrys.Length < missions.Count){
				int originNum = 0;
				if (questEntrys != null){
					originNum = questEntrys.Length;
				}
				// The pool size rounds up past the mission count to a multiple of 3: 5 missions
				// gives (5/3+1)*3 = 6 entries, and 6 missions gives 9. Existing entries keep their
				// slots, and only the new slots are instantiated.
				UIQuestEntry[] grownEntries = new UIQuestEntry[(missions.Count/3 + 1) * 3];
				for (int i = 0; i < grownEntries.Length; i++){
					if (i < originNum){
						grownEntries[i] = questEntrys[i];
					}
					else {
						GameObject item = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
						// Each new entry is placed from the first position with a fixed x offset,
						// plus itemPosOffset.y times its slot index on y.
						item.transform.localPosition = firstItemPos.localPosition + 
							new Vector3(itemPosOffset.x, itemPosOffset.y * i, 0);
						
						grownEntries[i] = item.GetComponent<UIQuestEntry>();
						grownEntries[i].uiPause = this;
						item.name = "item" + i;
					}
				}
				
				questEntrys = grownEntries;
			}
		}
	}
	#endregion SpawnInstance
	#region RefreshUI
	public void RefreshQuests(){
		System.Collections.Generic.List<TopologyNode> missions = MonoInstance<MissionController>.instance.ActivedMission;
		if (missions != null){
			// RefreshQuests can be called without Show, so it grows the pool itself when the
			// mission list has outgrown it.
			if (questEntrys == null || questEntrys.Length < missions.Count){
				InstanceItems();
			}
			
			//display
			for (int i = 0; i < questEntrys.Length; i++){
				if (i < missions.Count){
					questEntrys[i].Show(missions[i].mission.GetDescription(), 
						missions[i].mission.BonusExperience.ToString(), 
						missions[i].mission.BonusType, 
						missions[i].mission.BonusAmount.ToString(),
						missions[i].mission.GetProgress(),
						missions[i].mission.IsCompleted);
				}
				else {
					questEntrys[i].Hide();
				}
			}
			
			uiPanel.RebuildAllDrawCalls();
		}
	}
	#endregion RefreshUI
	
	public void Show(){
		if (MonoInstance<World>.instance.isTutorial)
		{
			NGUITools.SetActive(btSkip, false);
		}

		NGUITools.SetActive(this.gameObject, true);
		InstanceItems();
		RefreshQuests();
	}
}
