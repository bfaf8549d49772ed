/*
 * Blends the right hand's idle, walk, draw and eat clips by weight and plays one-shot hit and fire
 * clips. Awake caches the four AnimationStates on one shared layer with idle at full weight. Each
 * SetWalkSpeed call splits weight between idle and walk so the two sum to 1, while the draw and
 * eat calls give their own clip weight 1 and zero the other two. The stop calls halt the clip and
 * re-enable idle and walk, but those weights stay at 0 until SetWalkSpeed runs again.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour 
{
    public Animation animRightHand;
    public Animation animLeftHand;

    private const string idleAnimName = "handHolderIdle";
    private const string walkAnimName = "handHolderWalk";
    private const string hitAnimName = "handHolderHit";
    private const string drawAnimName = "handHolderDraw";
    private const string eatAnimName = "handHolderEat";
    private const string fireAnimName = "handHolderFire";

    private AnimationState animIdle;
    private AnimationState animWalk;
    private AnimationState animDraw;
    private AnimationState animEat;

    public Renderer[] arrowRenderer = null;

    void Awake()
    {
        this.animIdle = animRightHand[idleAnimName];
        this.animWalk = animRightHand[walkAnimName];
        this.animDraw = animRightHand[drawAnimName];
        this.animEat = animRightHand[eatAnimName];



        animIdle.layer = -1;
        animWalk.layer = -1;
        animIdle.enabled = true;
        animWalk.enabled = true;
        animIdle.weight = 1;

        this.animDraw.layer = -1;
        this.animEat.layer = -1;
    }

    public bool IsHitAnimationPlaying()
    {
        return this.animRightHand.IsPlaying(hitAnimName);
    }

    public void PlayDrawAnimation()
    {
        foreach (Renderer r in arrowRenderer)
            r.enabled = true;

        this.animDraw.enabled = true;
        this.animDraw.weight = 1;
        this.animWalk.weight = 0;
        this.animIdle.weight = 0;
    }

    public void PlayEatAnimation()
    {
        this.animEat.enabled = true;
        this.animEat.weight = 1;
        this.animWalk.weight = 0;
        this.animIdle.weight = 0;
    }

    public void PlayFireAnimation()
    {
        this.animLeftHand.Play(fireAnimName);
    }

    public void PlayHitAnimation()
    {
        this.animRightHand.CrossFade(hitAnimName, 0.1f);
    }

    public void SetWalkSpeed(float speed)
    {
        // Any speed above 1 counts as full walking. The weight moves toward the target by a factor
        // of 5 × deltaTime per frame; for example, from 0 toward 1 with deltaTime 0.02 it becomes
        // 0.1, which leaves idle at 0.9.
        float walkWeight = Mathf.Clamp01(speed);
        animWalk.weight = Mathf.Lerp(animWalk.weight, walkWeight, Time.deltaTime * 5);
        animIdle.weight = 1 - animWalk.weight;
    }

    public void StopDrawAnimation()
    {
        foreach (Renderer r in arrowRenderer)
            r.enabled = false;

        this.animRightHand.Stop(drawAnimName);
        this.animIdle.enabled = true;
        this.animWalk.enabled = true;
    }

    public void StopEatAnimation()
    {
        this.animRightHand.Stop(eatAnimName);
        this.animIdle.enabled = true;
        this.animWalk.enabled = true;
    }

    public float DrawAnimationTime
    {
        // normalizedTime reaches 1 at the end of one pass of the clip.
        get { return this.animDraw.normalizedTime; }
    }

    public float EatAnimationTime
    {
        get { return this.animEat.normalizedTime; }
    }
}
