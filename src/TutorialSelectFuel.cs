/*
 * The fuel version of the feeding step. It resets TutorialManager.IsFuelOK, turns on EnableUpdate,
 * points the finger at the fuel entry found in the converter, and completes when IsFuelOK becomes
 * true. OnComplete hides the fuel dialog.
 */
using UnityEngine;

public class TutorialSelectFuel : Tutorial
{
    public int fuelID;
    private UITutorialMessageEntry messageEntry;
    private NewUIItemPackageEntry fuelEntry;

    public TutorialSelectFuel(string description, int fuelID)
    {
        this.description = description;
        this.fuelID = fuelID;
    }

    public override bool CheckComplete()
    {
        if (fuelEntry != null && !MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(fuelEntry.transform.position));
        }
        return MonoInstance<TutorialManager>.instance.IsFuelOK;
    }

    public override void Enter()
    {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
        fuelEntry = MonoInstance<GameSceneController>.instance.uiConverter.GetFuelEntry(fuelID);
        // Clears a stale IsFuelOK before checking starts; EnableUpdate stays true after
        // OnComplete.
        MonoInstance<TutorialManager>.instance.IsFuelOK = false;
        MonoInstance<TutorialManager>.instance.EnableUpdate = true;
    }

    public override void OnComplete()
    {
        messageEntry.ShowOver();
        MonoInstance<TutorialManager>.instance.HidePressFinger();
        MonoInstance<GameSceneController>.instance.uiConverter.HideDialogFuel();
    }
}
