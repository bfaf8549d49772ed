/*
 * Tutorial step asking the player to add material in the converter for one craft ID. Enter shows a
 * small centred message and raises the depth of the converter's add button and add image by 21.
 * OnComplete lowers both by the same 21, so the two amounts must stay equal. CheckComplete keeps
 * the press finger on the add image, placed in the tutorial panel's local space, and completes
 * when TutorialManager.CheckConverterCompound accepts craftID.
 */
using UnityEngine;

public class TutorialAddMaterialInOven : Tutorial {

    int craftID;
    UITutorialMessageEntry messageEntry;

    public TutorialAddMaterialInOven(string description, int craftID) {
        this.description = description;
        this.craftID = craftID;
    }

    public override bool CheckComplete() {
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active) {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(
                MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiConverter.imgAdd.transform.position));
        }

        return MonoInstance<TutorialManager>.instance.CheckConverterCompound(craftID);
    }

    public override void Enter() {
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        MonoInstance<GameSceneController>.instance.uiConverter.imgBtAdd.depth += 21;
        MonoInstance<GameSceneController>.instance.uiConverter.imgAdd.depth += 21;
    }

    public override void OnComplete() {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiConverter.imgBtAdd.depth -= 21;
        MonoInstance<GameSceneController>.instance.uiConverter.imgAdd.depth -= 21;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
}
