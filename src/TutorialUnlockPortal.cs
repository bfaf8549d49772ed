/*
 * Sets TutorialManager.unlockPortal in Enter, completes on the first check, and OnComplete then
 * unlocks the portal in the portal UI.
 */
using UnityEngine;

public class TutorialUnlockPortal : Tutorial
{
    public TutorialUnlockPortal()
    {
    }
    
    public override bool CheckComplete()
    {
        return true;
    }
    
    public override void Enter()
    {
        MonoInstance<TutorialManager>.instance.unlockPortal = true;
    }
    
    public override void OnComplete()
    {
        MonoInstance<GameSceneController>.instance.uiPortal.UnlockPortal();
    }
}
