/*
 * Food handling. A held touch on eatable food starts the eat animation and sound, and the state
 * cannot be interrupted while eating. Update ends eating once the animation passes 0.9, and
 * OnStopEating then restores hunger and uses up one item. Food that cannot be eaten falls back to
 * the base digging. A tap feeds a ridable creature its feed item, mounts a tamed one or attacks
 * others.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HoldFoodState : HandState
{
    private ItemFoodProperty foodProperty;
	
	/// <summary>
	/// While true, HandHolder cancels any pending drop and leaves the walk speed as it is.
	/// </summary>
	private bool isInEating;
	
	public override bool CanBeInterrupt()
	{
		return !this.isInEating;
	}
	
	/// <summary>
	/// Only ends eating; it does not stop digging as the base interrupt does.
	/// </summary>
	public override void InterruptCurrentAction()
	{
		if (this.isInEating)
		{
			this.OnStopEating();
		}
	}
	
	public override void OnInputClick(Vector2 touchPos)
	{
		HandState.handHolder.OnHit();
		PhysicsHelper.RayHitInfo rayHitInfo;
		if (PhysicsHelper.RayCast(Camera.mainCamera.ScreenPointToRay(touchPos), out rayHitInfo, this.rayCastDistance, this.rayCastEntityDistance, false, true))
		{
			if (rayHitInfo.blockEntityUnion.IsBlock())
			{
				Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB);
			}
			else
			{
				EntityLiving entityLiving = rayHitInfo.blockEntityUnion.entity as EntityLiving;
				if (entityLiving != null)
				{
					// A ridable, untamed creature given the wrong food is neither fed nor
					// attacked.
					if (entityLiving.isRidable && !entityLiving.isTamed)
					{
						if (HandState.handHolder.currentHoldItemId == entityLiving.feedItemID && entityLiving.AddFavorability())
						{
							HandState.handHolder.RemoveCurrentHoldItem(false);
							return;
						}
					}
					else
					{
						// A tamed creature is mounted, as with the other hands (the mount tutorial
						// rides the horse it has just fed).
						if (entityLiving.isTamed)
						{
							HandState.player.Mount(entityLiving, true);
							return;
						}
						rayHitInfo.blockEntityUnion.entity.OnDamage(DamageType.Entity, HandState.player.GetDamage());
						HandState.player.OnActionComplete(PlayerAction.Attack, 1f);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Eatable food does not dig while the touch is held.
	/// </summary>
	public override void OnInputTouchStay(Vector2 touchPos)
	{
		if (!this.foodProperty.isEatable)
		{
			base.OnInputTouchStay(touchPos);
		}
	}
	
	public override void OnInputTouchStayEnd(Vector2 touchPos)
	{
		if (this.foodProperty.isEatable)
		{
			this.OnStopEating();
		}
		base.OnInputTouchStayEnd(touchPos);
	}
	
	public override void OnInputTouchStayPre(Vector2 touchPos)
	{
	}
	
	/// <summary>
	/// Eating starts at the start of the hold; food that cannot be eaten goes to the base, which
	/// does nothing.
	/// </summary>
	public override void OnInputTouchStayStart(Vector2 touchPos)
	{
		if (this.foodProperty.isEatable)
		{
			this.OnStartEating();
		}
		else
		{
			base.OnInputTouchStayStart(touchPos);
		}
	}
	
	public void OnStartEating()
	{
		if (this.foodProperty.isEatable)
		{
			AudioManager.instance.PlayEatAudio();
			HandState.handHolder.animationController.PlayEatAnimation();
			this.isInEating = true;
		}
	}

	/// <summary>
	/// Stops the sound and animation in every case. The hunger gain depends on the animation time
	/// read before it is stopped.
	/// </summary>
	public void OnStopEating()
	{
		if (this.isInEating)
		{
			AudioManager.instance.StopEatAudio();
			float eatAnimationTime = HandState.handHolder.animationController.EatAnimationTime;
			HandState.handHolder.animationController.StopEatAnimation();
			this.isInEating = false;
			// Hunger is only restored when the animation has run past 0.9 and at least one of the
			// held item is still in hand.
			if (this.foodProperty != null && this.foodProperty.isEatable && eatAnimationTime > 0.9f && HandState.handHolder.GetCurrentHoldItemCount() > 0)
			{
				HandState.player.hungerController.OnRecovery(this.foodProperty.foodLevelValue, this.foodProperty.foodSaturationLevelValue);
				if (World.instance.isTutorial)
				{
					TutorialManager.instance.IsEated = true;
				}
				// A milk bottle becomes an empty bottle in the same entry instead of being
				// removed.
				if (HandState.handHolder.currentHoldItemId == Item.milkBottle.id)
				{
					HandState.handHolder.ChangeCurrentHoldItem(Item.emptyBottle.id);
				}
				else
				{
					HandState.handHolder.RemoveCurrentHoldItem(false);
				}
			}
		}
	}
	
	protected override void SetProperty(ItemCommonProperty itemProperty)
	{
		this.foodProperty = (itemProperty as ItemFoodProperty);
	}
	
	/// <summary>
	/// Ends eating on its own once the animation passes 0.9, so a long press still finishes the
	/// meal.
	/// </summary>
	public override void Update()
	{
		if (this.isInEating && HandState.handHolder.animationController.EatAnimationTime > 0.9f)
		{
			this.OnStopEating();
		}
	}
}
