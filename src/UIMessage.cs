/*
 * Central message display. Queued messages are shown from Update, one per frame once five seconds
 * of scene time have passed. Each goes into the first hidden UIMessageEntry while the other
 * entries rise by entryOffset. Tutorial messages, error messages and hint dots are shown directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMessage : MonoBehaviour
{
	private const int TIME_LIMIT = 5;
	
	public Vector3[] messagePosition;
	
	public UITutorialMessageEntry[] tutorialMessageEntryList;
	public UITutorialMessageEntry tutorialMessageEntryWithPic;

	public UIMessageEntry[] messageEntryList;
	public float entryOffset;
	
	public UIErrorMessage errorMessageEntry;
	public UIErrorMessage bigErrorMessageEntry;
	
	public enum MessagePosition
	{
		Center,
		Top,
		Right,
		Left,
		Bottom
	}
	
	public enum MessageSize
	{
		Small,
		Medium,
		Large
	}
	
    public UIHintDot[] hintDotList;
    public Transform hintDestination;

    private Queue<MessageUnion> messageQueue;
    private UIMessageEntry bottomEntry;
	
	// Use this for initialization
	void Awake()
	{
		for (int i = 0; i < messageEntryList.Length; i++)
		{
			messageEntryList[i].Hide();
		}
		
		messageQueue = new Queue<MessageUnion>();
		// At least one entry is required, because the first entry serves as the initial bottom
		// entry.
		bottomEntry = messageEntryList[0];
	}
	
	private UIHintDot GetFreeHintDot()
	{
	    for (int i = 0; i < hintDotList.Length; i++)
		{
		    if(!hintDotList[i].IsEnabled){
				return hintDotList[i];
			}
		}
		
		return null;
	}

	public void ShowErrorMessage(string message)
	{
		UIErrorMessage entry = errorMessageEntry;
		// Messages over 24 characters use the big entry, and the other error entry is hidden if it
		// is showing, so only one error is on screen at a time.
		if(message.Length > 24){
			entry = bigErrorMessageEntry;
			if(!errorMessageEntry.IsValid()){
				errorMessageEntry.Hide();	
		}
		}else{
			if(!bigErrorMessageEntry.IsValid()){
			    bigErrorMessageEntry.Hide();	
		}
		}

		    entry.Show(message);	
	}

	public void ShowMessage(string message, bool showHint = false)
	{
		messageQueue.Enqueue(new MessageUnion(message, showHint));
	}
	
	public UITutorialMessageEntry ShowMessage(string message, string spriteName, MessagePosition position)
	{
		UITutorialMessageEntry messageEntry = tutorialMessageEntryWithPic;
		messageEntry.imgIcon.spriteName = spriteName;
		messageEntry.Show(message, messagePosition[(int)position]);
		return messageEntry;
	}

	public UITutorialMessageEntry ShowMessage(string message, MessageSize size, MessagePosition position)
	{
		UITutorialMessageEntry messageEntry = null;

		// The enum values are used as array indices, so size needs three tutorial entries and
		// position needs five messagePosition entries.
		messageEntry = tutorialMessageEntryList[(int)size];
		messageEntry.Show(message, messagePosition[(int)position]);
		return messageEntry;
	}

    public void ShowMessageHint(Vector3 startPos)
    {
        UIHintDot hintDot = GetFreeHintDot();
        // When every dot is already flying, the hint is dropped.
        if(hintDot != null)
        {
            // The target is the destination's local position added to its parent's local position.
            Vector3 endPos = hintDestination.parent.localPosition + hintDestination.localPosition;
            hintDot.StartBezier(startPos, endPos);
        }
    }
	
	// Update is called once per frame
	void Update()
	{
		if(MonoInstance<TimeManager>.instance.sceneTime >= TIME_LIMIT){
			if(messageQueue.Count > 0){
				// A new message waits until the current bottom entry reports IsValid or IsShowedUp
				// and the slot search finds a hidden entry; otherwise it stays queued.
				if(bottomEntry.IsValid() ||  bottomEntry.IsShowedUp()  ){
					UIMessageEntry messageEntry = null;
					for(int i = 0; i < messageEntryList.Length; i++)
					{
						if(messageEntryList[i].IsValid())
						{
							messageEntry = messageEntryList[i];
							break;
						}
					}

					if(messageEntry != null){
						messageEntry.Show(messageQueue.Dequeue());
						for (int i = 0; i < messageEntryList.Length; i++)
						{
							if(messageEntryList[i] != messageEntry)
							{
								messageEntryList[i].RiseUp(entryOffset);
							}
						}
						bottomEntry = messageEntry;
					}
				}
			}
		}
	}
}
