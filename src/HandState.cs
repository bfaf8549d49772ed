/*
 * Base class for what the hand does with each kind of held item. A single shared instance per kind
 * lives in static fields; InitializeAllHandStates creates them with the holder and player, and
 * ReleaseAllStates clears them. SetHoldItem maps an item to one of these instances, and HandHolder
 * routes input and Update to the current one. By default, holding a touch digs the block under the
 * touch ray, with a wireframe and dig audio, and releasing stops it. Subclasses override the input
 * hooks for their items.
 */
using UnityEngine;
using System.Xml.Serialization;

public abstract class HandState
{
    /// <summary>
    /// Shared by every state instance, so only one HandHolder can drive the states at a time.
    /// </summary>
    protected static HandHolder handHolder;
	
	protected static EntityPlayer player;
	
	public static HandState free;
	
	public static HandState holdBlock;
	
	public static HandState holdFoodBlock;
	
	public static HandState holdTool;
	
	public static HandState holdBow;
	
	public static HandState holdItem;
	
	public static HandState holdFood;
	
	public static HandState holdEmptyBucket;
	
	public static HandState holdWaterLily;
	
	public static HandState holdWand;
	
	public static HandState holdCompass;
	
	/// <summary>
	/// Reach for blocks in world units; entity hits use the shorter rayCastEntityDistance.
	/// </summary>
	protected float rayCastDistance = 8f;
	
	protected float rayCastEntityDistance = 4f;

	/// <summary>
	/// Remembers the block dug last frame, so the dig sound only restarts when the ray moves to a
	/// different block.
	/// </summary>
	private Block lastDiggingBlock;
	
	protected HandState()
	{
	}
	
	public virtual bool CanBeInterrupt()
	{
		return true;
	}
	
	public virtual float GetAdditionDamage()
	{
		return 0f;
	}
	
	public virtual ItemToolProperty GetToolProperty()
	{
		return null;
	}
	
	/// <summary>
	/// All states are built before player is set; their constructors do nothing, so this order is
	/// harmless.
	/// </summary>
	public static void InitializeAllHandStates(HandHolder holder)
	{
		HandState.handHolder = holder;
		HandState.free = new FreeHandState();
		HandState.holdBlock = new HoldBlockState();
		HandState.holdFoodBlock = new HoldFoodBlockState();
		HandState.holdTool = new HoldToolWeaponState();
		HandState.holdBow = new HoldBowState();
		HandState.holdItem = new HoldItemState();
		HandState.holdFood = new HoldFoodState();
		HandState.holdEmptyBucket = new HoldEmptyBucketState();
		HandState.holdWaterLily = new HoldWaterLilyState();
		HandState.holdWand = new HoldWandState();
		HandState.holdCompass = new HoldCompassState();
		HandState.player = holder.player;
	}
	
	/// <summary>
	/// The default interrupt stops digging; the bow, food and compass states change it.
	/// </summary>
	public virtual void InterruptCurrentAction()
	{
		GameSceneController.instance.diggingProgress.Stop();
		AABBWireFrame.instance.Hide();
		AudioManager.instance.StopDigAudio();
	}
	
	public virtual bool NeedReduceSpeed()
	{
		return false;
	}
	
	public virtual void OnInputClick(Vector2 touchPos)
	{
	}
	
	/// <summary>
	/// Runs each frame while a touch is held and digs the block under the ray.
	/// </summary>
	public virtual void OnInputTouchStay(Vector2 touchPos)
	{
		PhysicsHelper.RayHitInfo rayHitInfo;
		Ray ray = Camera.mainCamera.ScreenPointToRay(touchPos);
		if (PhysicsHelper.RayCast(ray, out rayHitInfo, this.rayCastDistance, true))
		{
			AABBWireFrame.instance.Show();
			AABBWireFrame.instance.SetByAABB(rayHitInfo.hitAABB);
			if (rayHitInfo.blockEntityUnion.IsBlock())
			{
				HandState.handHolder.OnHit();
				// The hit point is pushed 0.01 along the ray so it lands inside the hit block
				// before flooring. A hit at x = 3.0 with the ray pointing toward +x becomes 3.01
				// and floors to 3.
				Vector3 position = rayHitInfo.point + ray.direction.normalized * 0.01f;
				Vector3i blockPos = new Vector3i(MathHelper.FastFloor(position.x), MathHelper.FastFloor(position.y), MathHelper.FastFloor(position.z));
				Block block = World.instance.blockRemover.Digging(blockPos);
				GameSceneController.instance.diggingProgress.ResetPosition(blockPos, rayHitInfo.point);
				// The dig sound starts with the progress bar, and plays again later only when the
				// dug block changes.
				if (!GameSceneController.instance.diggingProgress.IsPlaying())
				{
					GameSceneController.instance.diggingProgress.Play();
					if (block != null)
					{
						AudioManager.instance.PlayDigAudio(block.material);
					}
				}
				else if (block != this.lastDiggingBlock && block != null)
				{
					AudioManager.instance.PlayDigAudio(block.material);
				}
				this.lastDiggingBlock = block;
			}
		}
		else
		{
			GameSceneController.instance.diggingProgress.Stop();
			AABBWireFrame.instance.Hide();
			AudioManager.instance.StopDigAudio();
		}
	}
	
	public virtual void OnInputTouchStayEnd(Vector2 touchPos)
	{
		GameSceneController.instance.diggingProgress.Stop();
		AABBWireFrame.instance.Hide();
		AudioManager.instance.StopDigAudio();
	}
	
	/// <summary>
	/// Before a hold begins, only the wireframe follows the ray; nothing is dug.
	/// </summary>
	public virtual void OnInputTouchStayPre(Vector2 touchPos)
	{
		PhysicsHelper.RayHitInfo rayHitInfo;
		if (PhysicsHelper.RayCast(Camera.mainCamera.ScreenPointToRay(touchPos), out rayHitInfo, this.rayCastDistance, true))
		{
			AABBWireFrame.instance.Show();
			AABBWireFrame.instance.SetByAABB(rayHitInfo.hitAABB);
		}
		else
		{
			AABBWireFrame.instance.Hide();
		}
	}
	
	public virtual void OnInputTouchStayStart(Vector2 touchPos)
	{
	}
	
	/// <summary>
	/// Clears every shared reference, so any state use after this point needs
	/// InitializeAllHandStates again.
	/// </summary>
	public static void ReleaseAllStates()
	{
		HandState.free = null;
		HandState.holdBlock = null;
		HandState.holdFoodBlock = null;
		HandState.holdTool = null;
		HandState.holdBow = null;
		HandState.holdItem = null;
		HandState.holdFood = null;
		HandState.holdEmptyBucket = null;
		HandState.holdWaterLily = null;
		HandState.holdWand = null;
		HandState.holdCompass = null;
		HandState.handHolder = null;
		HandState.player = null;
	}
	
	/// <summary>
	/// Maps an item to a state and returns null when no state fits. Negative ids give the free
	/// hand. Ids below 256 without a property are blocks, while ids of 256 or more without a
	/// property give null. Tools split into bow, wand and the general tool state, and food splits
	/// at 256 into food blocks and other food. After that come the bucket, compass and water lily
	/// ids, and the rest split at 256 into blocks and items.
	/// </summary>
	public HandState SetHoldItem(ItemPackageEntry itemPackageEntry)
	{
		int itemID = (itemPackageEntry != null) ? itemPackageEntry.id : -1;
		HandState result;
		if (itemID < 0)
		{
			result = HandState.free;
		}
		else
		{
			ItemCommonProperty itemProperty = Item.GetItemProperty(itemID);
			if (itemProperty == null && itemID < 256)
			{
				result = HandState.holdBlock;
			}
			else if (itemProperty == null)
			{
				result = null;
			}
			else if (itemProperty.itemType == ItemType.Tool)
			{
				HandState toolState = null;
				ItemToolProperty itemToolProperty = itemProperty as ItemToolProperty;
				if (itemToolProperty == null)
				{
					result = null;
					return result;
				}
				if (itemToolProperty.toolType == ToolType.Bow)
				{
					toolState = HandState.holdBow;
				}
				else if (itemToolProperty.toolType == ToolType.Wand)
				{
					toolState = HandState.holdWand;
				}
				else
				{
					toolState = HandState.holdTool;
				}
				// SetProperty stores the item on the shared instance before HandHolder interrupts
				// the old state. When old and new are the same instance, that interrupt already
				// sees the new property.
				toolState.SetProperty(itemProperty);
				result = toolState;
			}
			else if (itemProperty.itemType == ItemType.Food)
			{
				HandState foodState = null;
				if (itemProperty as ItemFoodProperty == null)
				{
					result = null;
					return result;
				}
				// Food with an id below 256 is also placeable, so it gets the food-block state.
				if (itemID < 256)
				{
					foodState = HandState.holdFoodBlock;
				}
				else
				{
					foodState = HandState.holdFood;
				}
				foodState.SetProperty(itemProperty);
				result = foodState;
			}
			else if (itemID == Item.emptyBucket.id)
			{
				result = HandState.holdEmptyBucket;
			}
			else if (itemID == Item.compass.id)
			{
				result = HandState.holdCompass;
			}
			else if (itemID == Block.waterLily.blockID || itemID == Block.waterLilyPad.blockID)
			{
				result = HandState.holdWaterLily;
			}
			else if (itemID < 256)
			{
				result = HandState.holdBlock;
			}
			else
			{
				result = HandState.holdItem;
			}
		}
		return result;
	}
	
	protected virtual void SetProperty(ItemCommonProperty property)
	{
	}
	
	public virtual void Update()
	{
	}
}
