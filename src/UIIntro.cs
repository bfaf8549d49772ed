/*
 * Runs a short chain of intro steps, one transition per frame while IsEnabled is set. Initialize
 * builds the list from GlobalData.firstOpenGame, and StartIntro rewinds to -1. Update then enters
 * the first step; on each step's CheckComplete it calls OnComplete and enters the next, and it
 * disables itself after the last step.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIIntro : MonoBehaviour
{	
	public Vector3[] messagePosition;
	
	public UISprite rightArrow;
	public UITutorialMessageEntry messageEntry;
	
    private List<Tutorial> introList;
	
	private int currentIndex;
	
    public bool IsEnabled {get; set;}


	public void HideMessage()
	{
		messageEntry.ShowOver();
	}	

    public void Initialize()
    {
        introList = new List<Tutorial>();

        if (GlobalData.firstOpenGame)
        {
            introList.Add(new OpenTutorial(GlobalStringManager.dict["intro_open_tutorial"]));
        }
        else
        {
            introList.Add(new OpenPlay(GlobalStringManager.dict["intro_open_play"]));
		    introList.Add(new OpenNewWorld(GlobalStringManager.dict["intro_open_new_world"]));
        }
    }

    public void ShowMessage(string message,  UIMessage.MessagePosition position)
    {
        // messagePosition is indexed by the UIMessage.MessagePosition value, so it needs one entry
        // for each enum member.
        messageEntry.Show(message, messagePosition[(int)position]);
    }

	public void StartIntro()
	{
		currentIndex = -1;
	}

	// Update is called once per frame
	void Update () {
		if(IsEnabled)
		{
			// Without Initialize the list is null, so enabling the intro just switches it off
			// again.
			if(introList == null || currentIndex >= introList.Count){
				IsEnabled = false;
			}
			else if( currentIndex < 0){
				currentIndex++;
				if(currentIndex < introList.Count){
					introList[currentIndex].Enter();
				}
			}
			else if(introList[currentIndex].CheckComplete()){
				introList[currentIndex].OnComplete();
				currentIndex++;
				if(currentIndex < introList.Count){
					introList[currentIndex].Enter();
				}
			}
		}
	}
}
