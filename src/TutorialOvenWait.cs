/// <summary>
/// Tutorial step that shows a centred message and waits until the TutorialManager reports through
/// IsConverterFinished that the converter has finished. It then closes the message.
/// </summary>
public class TutorialOvenWait : Tutorial {

    private UITutorialMessageEntry messageEntry;

    public TutorialOvenWait(string description){
        this.description = description;
    }

    public override bool CheckComplete(){
        return MonoInstance<TutorialManager>.instance.IsConverterFinished;
    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Medium, UIMessage.MessagePosition.Center);
    }

    public override void OnComplete(){
        messageEntry.ShowOver();
    }

}
