/*
 * Moves an animal in a hopping wander: each execute step sets horizontal velocity from the
 * inherited direction and moveSpeed, cuts it to a fifth while grounded, launches it upward
 * whenever moveTimer fires, and turns it toward the direction until the accumulated time passes
 * wanderTime.
 */
using UnityEngine;
using BehaviorTree;

public class AnimalBehavior_Wander_Box : AnimalBehavior_Wander
{
    Regulator                       moveTimer;

    //				CONSTRUCTORS/DECONSTRUCTORS	
    //================================================================
    public AnimalBehavior_Wander_Box(BehaviorTree.BevNode _o_ParentNode, Vector2 _wanderTimeRange) 
                                                            : base(_o_ParentNode, _wanderTimeRange)
    {
        moveTimer                       = new Regulator(0.6f);
        
    }

    //				LOGIC & UPDATE       
    //================================================================
    protected override void _DoEnter(object input)
    {
        base._DoEnter(input);

        moveTimer.Reset();
    }

    
    
    protected override BevRunningStatus _DoExecute(object input, object output)
    {
        
        BevInputData        o_InputData = (BevInputData)input;
        // A null input ends the behaviour at once.
        if (o_InputData == null) return BevRunningStatus.k_BRS_Finish;

        float               f_DeltaTime = o_InputData.deltaTime;
        EntityLiving        entity      = o_InputData.entity;

        

        entity.velocity.x               = direction.x * o_InputData.entity.moveSpeed;
        entity.velocity.z               = direction.z * o_InputData.entity.moveSpeed;

        if (entity.isGrounded)
        {
            // Only ground contact slows movement: with moveSpeed 4 and direction.x 1, x velocity
            // is 4 in the air but 0.8 on the ground.
            entity.velocity.x *= 0.2f;
            entity.velocity.z *= 0.2f;

            //Jump at set intervals.
            if (moveTimer.IsReady(f_DeltaTime))
            {
                entity.velocity.y = 5f;
            }
        }
       

        // Lerp clamps its factor to 0..1, so turning is gradual only while deltaTime times
        // rotateSpeed stays below 1.
        entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(direction), f_DeltaTime * entity.rotateSpeed);

        timeFlag += f_DeltaTime;
        if (timeFlag > wanderTime)
            return BevRunningStatus.k_BRS_Finish;
        return BevRunningStatus.k_BRS_Executing;
    }
}
