/*
 * Turns the player toward the oven: Enter uses TutorialManager.OvenPos plus half a unit on each
 * axis as the target, then runs the base turning logic.
 */
using UnityEngine;

public class TutorialShowTargetOven : TutorialShowTarget
{
    public TutorialShowTargetOven(Vector3 position)
        :base(position)
    {
    }

    public override void Enter ()
    {
        targetPosition = (Vector3)MonoInstance<TutorialManager>.instance.OvenPos + new Vector3(0.5f, 0.5f, 0.5f);

        base.Enter ();
    }
}
