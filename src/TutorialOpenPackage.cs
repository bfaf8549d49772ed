/// <summary>
/// Tutorial step that asks the player to open the package from the playing screen. Enter freezes
/// rotation, movement and interaction, stops the player, shows the short package and turns on the
/// button mask. It also saves the package button's depth and raises it to 21 so the button draws
/// above the mask. CheckComplete keeps the press finger over the package button and finishes once
/// the package UI is active. OnComplete puts the saved depth back, turns the mask off and hides the
/// finger.
/// </summary>
public class TutorialOpenPackage : Tutorial {

    private UITutorialMessageEntry messageEntry;
    private int originPackageDepth;

    public TutorialOpenPackage(string description){
        this.description = description;
    }

    public override bool CheckComplete(){

        if(!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active){
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel.InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.transform.position));
        }

        return MonoInstance<GameSceneController>.instance.uiPackage.gameObject.active;

    }

    public override void Enter(){
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description, UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);

        // All three input flags go off and the player's movement is stopped, so the only thing the
        // player can do here is press the package button.
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = false;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = false;
        MonoInstance<World>.instance.player.StopMove();
        MonoInstance<GameSceneController>.instance.uiPlaying.ShowShortPackage();
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = true;
        originPackageDepth = MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.depth;
        MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.depth = 21;
        // The raised depth only changes the drawing order once the playing panel rebuilds its draw
        // calls.
        MonoInstance<GameSceneController>.instance.uiPlaying.GetComponent<UIPanel>().RebuildAllDrawCalls();

        // The button is switched on only when its own active flag is off, so the finger has a
        // visible button to point at.
        if(!MonoInstance<GameSceneController>.instance.uiPlaying.btPackage.gameObject.activeSelf){
            MonoInstance<GameSceneController>.instance.uiPlaying.btPackage.gameObject.SetActive(true);
        }
    }

    public override void OnComplete(){
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPlaying.imgPackage.depth = originPackageDepth;
        MonoInstance<GameSceneController>.instance.uiPlaying.buttonMask.active = false;
        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }

}
