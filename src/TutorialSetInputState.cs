/*
 * A step that applies one set of input flags on entry and another on completion. CheckComplete
 * always returns true, so the start flags are in force only between Enter and OnComplete.
 */
using UnityEngine;

public class TutorialSetInputState : Tutorial
{
    /// <summary>
    /// The four start flags feed Enter and the four end flags feed OnComplete, and both write the
    /// same four inputHandler fields.
    /// </summary>
    private bool startMovable;
    private bool startRotatable;
    private bool startInteractable;
    private bool startDiggable;
    private bool endMovable;
    private bool endRotatable;
    private bool endInteractable;
    private bool endDiggable;

    /// <summary>
    /// Arguments come in the order movable, rotatable, interactable, diggable for start, then the
    /// same for end. For example, (false, true, false, false, true, true, true, false) locks
    /// movement but allows rotation on entry, then frees movement and interaction afterwards.
    /// </summary>
    public TutorialSetInputState(bool startMovable, bool startRotatable, bool startInteractable, bool startDiggable,
        bool endMovable, bool endRotatable, bool endInteractable, bool endDiggable)
    {
        this.startMovable = startMovable;
        this.startRotatable = startRotatable;
        this.startInteractable = startInteractable;
        this.startDiggable = startDiggable;
        this.endMovable = endMovable;
        this.endRotatable = endRotatable;
        this.endInteractable = endInteractable;
        this.endDiggable = endDiggable;
    }

    public override bool CheckComplete()
    {
        return true;
    }

    public override void Enter()
    {
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = startRotatable;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = startMovable;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = startInteractable;
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = startDiggable;
        // When movement is switched off the player is also stopped, so motion already under way
        // does not carry on; OnComplete has no matching call.
        if (!startMovable)
        {
            MonoInstance<World>.instance.player.StopMove();
        }
    }

    public override void OnComplete()
    {        
        MonoInstance<TutorialManager>.instance.inputHandler.isRotatable = endRotatable;
        MonoInstance<TutorialManager>.instance.inputHandler.isMovable = endMovable;
        MonoInstance<TutorialManager>.instance.inputHandler.isInteractable = endInteractable;
        MonoInstance<TutorialManager>.instance.inputHandler.isDiggable = endDiggable;
    }
}
