/// <summary>
/// Tutorial step on the main panel. Enter shows the description, disables the option and tutorial
/// buttons and shows the play finger. CheckComplete becomes true once the select panel is active.
/// OnComplete then restores both buttons and hides the finger and the message.
/// </summary>
public class OpenPlay : Tutorial {
    public OpenPlay(string description) {
        this.description = description;
    }

    public override bool CheckComplete() {
        return MonoInstance<MainUIController>.instance.uiSelect.gameObject.activeSelf;
    }

    public override void Enter () {
        MonoInstance<MainUIController>.instance.uiIntro.ShowMessage(description,
            UIMessage.MessagePosition.Top);
        MonoInstance<MainUIController>.instance.uiMain.btOption.isEnabled = false;
        MonoInstance<MainUIController>.instance.btTutorial.isEnabled = false;
        MonoInstance<MainUIController>.instance.PlayFinger.gameObject.SetActive (true);
        // Rebuilding the main panel's draw calls makes the button and finger changes show at once.
        MonoInstance<MainUIController>.instance.uiMain.GetComponent<UIPanel>().RebuildAllDrawCalls();
    }

    public override void OnComplete () {
        MonoInstance<MainUIController>.instance.uiMain.btOption.isEnabled = true;
        MonoInstance<MainUIController>.instance.btTutorial.isEnabled = true;
        MonoInstance<MainUIController>.instance.PlayFinger.gameObject.SetActive (false);
        MonoInstance<MainUIController>.instance.uiIntro.HideMessage();
    }
}
