/*
 * Turns the player toward the wheat: Enter uses TutorialManager.WheatPos plus half a unit on each
 * axis as the target, then runs the base turning logic.
 */
using UnityEngine;

public class TutorialShowTargetWheat : TutorialShowTarget
{
    public TutorialShowTargetWheat(Vector3 position)
        :base(position)
    {
    }

    public override void Enter ()
    {
        targetPosition = (Vector3)MonoInstance<TutorialManager>.instance.WheatPos + new Vector3(0.5f, 0.5f, 0.5f);

        base.Enter ();
    }
}
