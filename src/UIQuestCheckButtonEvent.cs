/*
 * Sends clicks on its button, hooked up in Start, to the pause screen's FinishMission for the
 * linked quest entry.
 */
using UnityEngine;

public class UIQuestCheckButtonEvent : MonoBehaviour{

	public UIQuestEntry uiQuestEntry;
	
	private void ButtonClick(GameObject go){
		uiQuestEntry.uiPause.FinishMission(uiQuestEntry);
	}
	
	// Use this for initialization
	void Start () {
		GetComponent<UIEventListener>().onClick = ButtonClick;
	}
	
}
