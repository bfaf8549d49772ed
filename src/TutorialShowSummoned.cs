/*
 * Aims the camera at the summoned entity: Enter replaces the constructor's position with
 * entitySummoned's position raised by half its height, then runs the base turning logic.
 */
using UnityEngine;

public class TutorialShowSummoned : TutorialShowTarget
{
    public TutorialShowSummoned(Vector3 position)
        :base(position)
    {
        this.targetPosition = position;
    }

    public override void Enter ()
    {
        this.targetPosition = MonoInstance<TutorialManager>.instance.entitySummoned.pos;
        this.targetPosition.y += MonoInstance<TutorialManager>.instance.entitySummoned.Height / 2f;

        base.Enter ();
    }
}
