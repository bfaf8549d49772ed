/// <summary>
/// Tutorial step shown while the select panel is open. Enter shows the description at the top and
/// disables the panel's edit, close, ad, daily-bonus and achievement buttons. It also shows a
/// pointing finger and rebuilds the panel's draw calls so the changes appear. CheckComplete reports
/// done once the select panel's GameObject is inactive. OnComplete then re-enables the same five
/// buttons and hides the finger and the message, so Enter and OnComplete must stay paired.
/// </summary>
public class OpenNewWorld : Tutorial {
    public OpenNewWorld(string description) {
        this.description = description;
    }

    public override bool CheckComplete() {
        return !MonoInstance<MainUIController>.instance.uiSelect.gameObject.activeSelf;
    }

    public override void Enter() {
        MonoInstance<MainUIController>.instance.uiIntro.ShowMessage(description,
            UIMessage.MessagePosition.Top);
        MonoInstance<MainUIController>.instance.uiSelect.btEdit.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiSelect.btClose.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiSelect.btShowAd.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiSelect.btDailyBouns.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiSelect.achievement.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiSelect.NewFinger.gameObject.SetActive (true);
        MonoInstance<MainUIController>.instance.uiSelect.GetComponent<UIPanel>().RebuildAllDrawCalls();
    }

    public override void OnComplete() {
        MonoInstance<MainUIController>.instance.uiSelect.btClose.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiSelect.btShowAd.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiSelect.btDailyBouns.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiSelect.achievement.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiSelect.btEdit.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiSelect.NewFinger.gameObject.SetActive (false);
        MonoInstance<MainUIController>.instance.uiIntro.HideMessage();
    }
}
