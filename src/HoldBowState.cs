/*
 * Bow handling for the held item. A held touch starts a draw if at least one arrow is in the item
 * package. Releasing the touch or interrupting the state fires the arrow. How long the draw
 * animation ran picks one of four speed and damage levels, and the bow's own damage is added.
 * While drawing, the state cannot be interrupted and asks for reduced speed, and a tap never
 * damages entities.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class HoldBowState : HandState
{
	/// <summary>
	/// Filled by InitializeArrow and indexed by a draw level from 0 to 3, so each array needs at
	/// least four entries.
	/// </summary>
	private static float[] arrowDamageLevel;
	
	private static float[] arrowSpeedLevel;
	
	private ItemToolProperty bowProperty;
	
	/// <summary>
	/// True from a successful draw start until the arrow is fired.
	/// </summary>
	private bool isInDrawing;
	
	public override bool CanBeInterrupt()
	{
		return !this.isInDrawing;
	}
	
	public static void InitializeArrow(float[] arrowSpeed, float[] arrowDamage)
	{
		HoldBowState.arrowSpeedLevel = arrowSpeed;
		HoldBowState.arrowDamageLevel = arrowDamage;
	}
	
	/// <summary>
	/// Switching away mid-draw fires the arrow instead of dropping it; digging is not stopped here.
	/// </summary>
	public override void InterruptCurrentAction()
	{
		if (this.isInDrawing)
		{
			this.OnShootArrow();
		}
	}
	
	public override bool NeedReduceSpeed()
	{
		return this.isInDrawing;
	}
	
	/// <summary>
	/// The swing animation plays only when the hit block takes the hit; a tamed creature is
	/// mounted.
	/// </summary>
	public override void OnInputClick(Vector2 touchPos)
	{
		PhysicsHelper.RayHitInfo rayHitInfo;
		Ray ray = Camera.mainCamera.ScreenPointToRay(touchPos);
		if (PhysicsHelper.RayCast(ray, out rayHitInfo, this.rayCastDistance, this.rayCastEntityDistance, false, true))
		{
			if (rayHitInfo.blockEntityUnion.IsBlock())
			{
				if (Block.blocks[rayHitInfo.blockEntityUnion.id].OnHit(rayHitInfo.hitAABB))
				{
					HandState.handHolder.OnHit();
				}
			}
			else
			{
				EntityLiving entityLiving = rayHitInfo.blockEntityUnion.entity as EntityLiving;
				if (entityLiving != null && entityLiving.isTamed)
				{
					HandState.player.Mount((rayHitInfo.blockEntityUnion.entity as EntityLiving), true);
				}
			}
		}
	}
	
	/// <summary>
	/// Empty overrides keep the base digging and wireframe from running while a bow is held.
	/// </summary>
	public override void OnInputTouchStay(Vector2 touchPos)
	{
	}
	
	public override void OnInputTouchStayEnd(Vector2 touchPos)
	{
		if (this.isInDrawing)
		{
			this.OnShootArrow();
		}
		base.OnInputTouchStayEnd(touchPos);
	}
	
	public override void OnInputTouchStayPre(Vector2 touchPos)
	{
	}
	
	public override void OnInputTouchStayStart(Vector2 touchPos)
	{
		if (World.instance.itemPackage.IsItemEnough(Item.arrow.id, 1))
		{
			HandState.handHolder.animationController.PlayDrawAnimation();
			this.isInDrawing = true;
		}
	}
	
	/// <summary>
	/// Draw time maps to levels as follows: up to 0.3 is 0, up to 0.6 is 1, below 0.9 is 2, and
	/// anything else is 3. For example, 0.75 gives level 2 and 0.9 gives level 3.
	/// </summary>
	private void OnShootArrow()
	{
		int drawLevel = 0;
		float drawAnimationTime = HandState.handHolder.animationController.DrawAnimationTime;
		if (drawAnimationTime <= 0.3f)
		{
			drawLevel = 0;
		}
		else if (drawAnimationTime > 0.3f && drawAnimationTime <= 0.6f)
		{
			drawLevel = 1;
		}
		else if (drawAnimationTime > 0.6f && drawAnimationTime < 0.9f)
		{
			drawLevel = 2;
		}
		else
		{
			drawLevel = 3;
		}
		HandState.handHolder.animationController.StopDrawAnimation();
		if (this.isInDrawing)
		{
			AudioManager.instance.PlayArrowShootAudio();
			// Damage is the level's arrow damage plus the bow's damage from SetProperty; the spawn
			// point is moved ahead by one frame of player velocity.
			ProjectileFactory.instance.Create(ProjectileType.Arrow, HandState.handHolder.arrowSpawnPos.position + HandState.player.velocity * Time.deltaTime, HandState.handHolder.arrowSpawnPos.rotation, UnityEngine.Camera.main.transform.rotation, HoldBowState.arrowSpeedLevel[drawLevel], HoldBowState.arrowDamageLevel[drawLevel] + this.bowProperty.damage, Entity.CollideLayer.Animal, HandState.player.pos, 0);
			// One arrow is consumed for each shot.
			World.instance.itemPackage.RemoveItem(Item.arrow.id, 1);
			GameSceneController.instance.uiPlaying.RefreshShortPackage();
			this.isInDrawing = false;
			HandState.player.OnActionComplete(PlayerAction.Attack, 1f);
		}
	}
	
	protected override void SetProperty(ItemCommonProperty itemProperty)
	{
		this.bowProperty = (itemProperty as ItemToolProperty);
	}
}
