/*
 * Tutorial step that directs the player to the tutorial-select panel. Enter shows the description
 * and aims the right arrow's tween from its current spot to 20 units left of it. It also disables
 * the option and play buttons and shows the main panel's finger. CheckComplete turns true when the
 * tutorial-select panel's GameObject is active. OnComplete then re-enables both buttons and hides
 * the arrow, finger and message.
 */
using UnityEngine;

public class OpenTutorial : Tutorial {
    public OpenTutorial(string description) {
        this.description = description;
    }

    public override bool CheckComplete() {
        return MonoInstance<MainUIController>.instance.uiTutorialSelect.gameObject.active;
    }
    
    public override void Enter() {
        MonoInstance<MainUIController>.instance.uiIntro.ShowMessage(description,
            UIMessage.MessagePosition.Top);
        TweenPosition arrowTweenPosition = MonoInstance<MainUIController>.instance.uiIntro.rightArrow.GetComponent<TweenPosition>();
        // The tween endpoints come from the arrow's current local position, so it moves
        // horizontally only; for example, x = 300, y = 50 gives from (300, 50) to (280, 50).
        arrowTweenPosition.from.x = MonoInstance<MainUIController>.instance.uiIntro.rightArrow.transform.localPosition.x;
        arrowTweenPosition.from.y = MonoInstance<MainUIController>.instance.uiIntro.rightArrow.transform.localPosition.y;
        arrowTweenPosition.to.x = MonoInstance<MainUIController>.instance.uiIntro.rightArrow.transform.localPosition.x - 20f;
        arrowTweenPosition.to.y = MonoInstance<MainUIController>.instance.uiIntro.rightArrow.transform.localPosition.y;
        MonoInstance<MainUIController>.instance.uiMain.btOption.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiMain.Btplay.isEnabled = false;
        MonoInstance<MainUIController>.instance.uiMain.finger.gameObject.SetActive (true);
        MonoInstance<MainUIController>.instance.uiMain.GetComponent<UIPanel>().RebuildAllDrawCalls();
    }
    
    public override void OnComplete() {
        MonoInstance<MainUIController>.instance.uiMain.btOption.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiMain.Btplay.isEnabled = true;
        MonoInstance<MainUIController>.instance.uiIntro.rightArrow.gameObject.active = false;
        MonoInstance<MainUIController>.instance.uiMain.finger.gameObject.SetActive (false);
        MonoInstance<MainUIController>.instance.uiIntro.HideMessage();
    }
}
