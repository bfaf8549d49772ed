/*
 * Plays full-screen feedback for buffs and for harmful projectile hits, each on its own effect
 * object. Each object turns itself off 3 seconds of TimeManager time after its last trigger. The
 * two PlayAnimScreenEffect overloads activate an object, play the clip named for the type, show
 * only that type's icon and stamp the time that Update later checks. PlayHurtAnim separately
 * restarts an alpha tween.
 */
using UnityEngine;

public class UIGainMagic : MonoBehaviour
{
	private const float DURATION = 3f;
	
	//screen animation effect
    public GameObject gameObjectGainFx;
    public Animation  gainScreenAnimation;

    public GameObject gameObjectHurtFx;
    public Animation  hurtScreenAnimation;
	
	public string animHeal;
	public string animDefence;
	public string animHypnosis;
	public string animPoison;
	public string animHemophagia;
	public string animHagMagic;
	
	public UISprite imgHeal;
	public UISprite imgDefence;
	public UISprite imgHypnosis;
	
	public UISprite imgPoison;
	public UISprite imgHemophagia;
	public UISprite imgHagMagic;
	
	public TweenAlpha hurtTweener;
	
    private float gainTimeFlag;
	private float hurtTimeFlag;
	
	void Start()
	{
		// Both effects start hidden, so Update does nothing until an overload activates one.
		gameObjectGainFx.SetActiveRecursively(false);
		gameObjectHurtFx.SetActiveRecursively(false);
	}
	
	void Update()
	{
		// Example: an effect triggered at time 10 is hidden on the first frame where time exceeds
		// 13, and a new trigger in between restarts that window.
		if(gameObjectGainFx.active && (MonoInstance<TimeManager>.instance.time - gainTimeFlag) > DURATION){
			gameObjectGainFx.SetActiveRecursively(false);	
		}
		
		if(gameObjectHurtFx.active && (MonoInstance<TimeManager>.instance.time - hurtTimeFlag) > DURATION){
			gameObjectHurtFx.SetActiveRecursively(false);
		}
	}
	
	public void PlayAnimScreenEffect(GainType type){
		
		gameObjectGainFx.SetActiveRecursively(true);
		
		// A GainType with no case here still activates the object and restamps the time, but it
		// plays no clip and leaves the icons as they were.
		switch(type)
		{
		case GainType.Heal:
		    gainScreenAnimation.Play(animHeal);
		    imgHeal.enabled = true;
			imgDefence.enabled = false;
			imgHypnosis.enabled = false;
	      break;
		case GainType.Defence:
		    gainScreenAnimation.Play(animDefence);
		    imgHeal.enabled = false;
			imgDefence.enabled = true;
			imgHypnosis.enabled = false;
	      break;
		case GainType.Hypnosis:
		    gainScreenAnimation.Play(animHypnosis);
		    imgHeal.enabled = false;
			imgDefence.enabled = false;
			imgHypnosis.enabled = true;
	      break;
		}
		
		gainTimeFlag = MonoInstance<TimeManager>.instance.time;
	}
	
	public void PlayAnimScreenEffect(ProjectileType type){
		
		gameObjectHurtFx.SetActiveRecursively(true);
		
		switch(type){
		case ProjectileType.Poison:
	      hurtScreenAnimation.Play(animPoison);
			imgPoison.enabled = true;
			imgHemophagia.enabled = false;
			imgHagMagic.enabled = false;
	      break;
		case ProjectileType.Vampire:
	      hurtScreenAnimation.Play(animHemophagia);
			imgPoison.enabled = false;
			imgHemophagia.enabled = true;
			imgHagMagic.enabled = false;
	      break;
		case ProjectileType.HagMagic:
	      hurtScreenAnimation.Play(animHagMagic);
			imgPoison.enabled = false;
			imgHemophagia.enabled = false;
			imgHagMagic.enabled = true;
	      break;
		}
		
		hurtTimeFlag = MonoInstance<TimeManager>.instance.time;
	}
	
	public void PlayHurtAnim(){
		hurtTweener.ResetToBeginning();
		hurtTweener.PlayForward();
	}
}
