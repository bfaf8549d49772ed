/*
 * Tutorial step where the player fights the placed enemy: Enter enables interaction and resumes
 * the enemy, and the step completes once the enemy's GameObject is inactive. OnComplete empties
 * item slot 0, adds 50 oranges to the food package and calls SwitchItem with slots 0 and 6.
 */
using UnityEngine;

public class TutorialAttack : Tutorial {

    UITutorialMessageEntry messageEntry;

    public TutorialAttack() {
        this.description = GlobalStringManager.dict["tutorial_attack"];
    }

    public override bool CheckComplete() {
        return !MonoInstance<TutorialManager>.instance.entityEnemy.gameObject.active;
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Top);
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = true;
        MonoInstance<TutorialManager>.instance.entityEnemy.ResumeAction();
    }

    public override void OnComplete() {
        messageEntry.ShowOver();
        MonoInstance<World>.instance.itemPackage.itemEntrys[0] = ItemPackageEntry.emptyPackageEntry;
        MonoInstance<World>.instance.foodPackage.AddItem(Item.orange.id, 50, -1);
        MonoInstance<World>.instance.foodPackage.SwitchItem(0, 6);
    }
}
