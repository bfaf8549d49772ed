/*
 * Plays a creature's clips by fixed names on the legacy Animation component, cross-fading over 0.1
 * seconds except for walk, which uses 0.2.
 */
using UnityEngine;

public class EntityLivingAnimationController : MonoBehaviour
{
	public bool hasDeathAnimation = true;

	private static string additionAttackAnimName = "addition_attack";
	private static string attackAnimName = "attack";
	private static string dieAnimName = "die";
	private static string eatAnimName = "eat";
	private static string flyAnimName = "fly";
	private static string glideAnimName = "glide";
	private static string hitedAnimName = "hited";
	private static string idleAnimName = "idle";
	private static string walkAnimName = "walk";

	public void PlayAnimAdditionAttack()
    {
        animation.CrossFade(additionAttackAnimName, 0.1f);
    }
	
	public void PlayAnimAttack()
	{
		animation.CrossFade(attackAnimName, 0.1f);
	}

	public void PlayAnimEat()
	{
		animation.CrossFade(eatAnimName, 0.1f);
	}

	public void PlayAnimFly()
	{
		animation.CrossFade(flyAnimName, 0.1f);
	}

	public void PlayAnimGlide()
	{
		animation.CrossFade(glideAnimName, 0.1f);
	}

	public void PlayAnimHited() {
		animation.CrossFade(hitedAnimName, 0.1f);
	}
	
	public void PlayAnimIdle() {
		animation.CrossFade(idleAnimName, 0.1f);
	}
	
	/// <summary>
	/// Run and walk share the walk clip: run plays it at 2.5 times speed, and PlayAnimWalk sets the
	/// speed back to 1.
	/// </summary>
	public void PlayAnimRun() {
		animation[walkAnimName].speed = 2.5f;
		animation.CrossFade(walkAnimName, 0.1f);
	}
	
	public void PlayAnimWalk() {
		animation[walkAnimName].speed = 1.0f;
		animation.CrossFade(walkAnimName, 0.2f);
	}

	/// <summary>
	/// A creature without a death clip stops all animation instead of fading to die.
	/// </summary>
	public void PlayDieAnim()
	{
		if(hasDeathAnimation)
		{
			animation.CrossFade(dieAnimName, 0.1f);
		}
		else
		{
			StopAllAnimation();
		}
	}

	public void StopAllAnimation() {
		animation.Stop();
	}
}
