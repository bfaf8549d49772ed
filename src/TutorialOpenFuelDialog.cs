/// <summary>
/// Tutorial step that asks the player to open the fuel list on the converter screen. Each time
/// CheckComplete runs, it puts the press finger over the fuel button if the finger is hidden. The
/// step finishes once the fuel dialog object is active.
/// </summary>
public class TutorialOpenFuelDialog : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialOpenFuelDialog(string description){
        this.description = description;
    }

    public override bool CheckComplete(){

        if(!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active){
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiConverter.imgFuelButton.transform.position));
        }


        return MonoInstance<GameSceneController>.instance.uiConverter.ojDialogFuelList.active;

    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
        // Fuel is allowed only for the length of this step. TutorialOpenOven blocks it beforehand,
        // and OnComplete blocks it again afterwards.
        MonoInstance<GameSceneController>.instance.uiConverter.forbidFuel = false;

    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiConverter.forbidFuel = true;
        MonoInstance<TutorialManager>.instance.HidePressFinger();

    }

}
