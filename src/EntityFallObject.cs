/*
 * A dropped item stack that falls with collision, spins, and moves into one of the player's bags
 * when the player comes near. Each frame UpdateInternal stops horizontal drift once the item is
 * grounded, turns the model, runs Collect and updates the saved chunk. Collect waits out a
 * cooldown counted from timeFlag, which Reset sets. It then checks bag capacity within 2 units and
 * sets hasCollected. The item is then pulled toward the player's box and added when it reaches it.
 * Creation from saved NBT and recycling both go through FallObjectController request queues, not
 * direct changes to this object.
 */
using System.Collections.Generic;
using UnityEngine;
using LibNbt.Tags;

public class EntityFallObject : Entity
{
	/// <summary>
	/// Each call does at most one stage of pickup, chosen by hasCollected: the capacity check while
	/// it is false, the pull and bag add while it is true.
	/// </summary>
	protected void Collect()
	{
		// No pickup happens within COLLECT_COOL_TIME of timeFlag, so a freshly reset item cannot
		// be taken at once.
		if (!(MonoInstance<TimeManager>.instance.time - this.timeFlag < EntityFallObject.COLLECT_COOL_TIME))
		{
			// A dead player cancels any pickup in progress, and the item stops following him.
			if (this.entityPlayer.IsDead)
			{
				this.hasCollected = false;
			}
			else if (!this.hasCollected)
			{
				// An item lying more than RECYLE_TIME seconds since timeFlag is recycled, except
				// in the tutorial world.
				if (MonoInstance<TimeManager>.instance.time - this.timeFlag > EntityFallObject.RECYLE_TIME && !MonoInstance<World>.instance.isTutorial)
				{
					this.Recycle(true);
				}
				if (Vector3.Distance(this.entityPlayer.pos, this.pos) < 2f)
				{
					// Collection starts only when the bag that takes the item has room for some of
					// it, within 2 units of the player; tools and the rest are checked in the item
					// bag.
					World world = MonoInstance<World>.instance;
					int left = this.isFurnaturePack() ? world.furnaturePackage.CheckPackageCapacityForAddItem(this.itemID, this.amount)
						: this.isFlowerPack() ? world.flowerPackage.CheckPackageCapacityForAddItem(this.itemID, this.amount)
						: this.isFoodPack() ? world.foodPackage.CheckPackageCapacityForAddItem(this.itemID, this.amount)
						: world.itemPackage.CheckPackageCapacityForAddItem(this.itemID, this.amount);
					// Pickup starts only when the returned value is below amount. For example, 3
					// against an amount of 5 starts it, while 5 against 5 leaves the item lying.
					if (left < this.amount)
					{
						this.hasCollected = true;
					}
				}
			}
			else
			{
				// The item moves a deltaTime*10 share of the remaining gap each frame. At 60 fps
				// that is about a sixth of the distance per frame, so it eases in rather than
				// snapping.
				this.pos = Vector3.Lerp(this.pos, this.entityPlayer.aabb.center, Time.deltaTime * 10f);
				// Item 286 never enters a bag. It adds 500 to GlobalData.coins and recycles as
				// soon as the pull begins, without waiting to reach the player.
				if (this.itemID == 286)
				{
					GlobalData.coins += 500;
					NewUIPlaying._instance.RefreshMoney();
					this.Recycle(true);
				}
				else if (this.entityPlayer.aabb.IsVec3Inside(this.pos))
				{
					// Furniture is tested first, then flower, tool and food, with the item bag as
					// the fallback. Each branch adds to its bag, puts the item index into the
					// short-bar slot from IsEmptyPack, and adds addedCount to a PlayerPrefs
					// counter.
					int addedCount = 0;
					int shortBarSlot = NewUIPlaying._instance.IsEmptyPack(this.itemID);
					if (this.isFurnaturePack())
					{
						addedCount = MonoInstance<World>.instance.furnaturePackage.AddItem(this.itemID, this.amount, this.durability);
						MonoInstance<World>.instance.furnaturePackage.SwitchItem(shortBarSlot, MonoInstance<World>.instance.furnaturePackage.AddItemIndex(this.itemID));
						// The key is the plain string join of "COLLECTION", the item ID and the
						// world ID, so the count is kept per item per world.
						int collectionCount = PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0);
						collectionCount += addedCount;
						PlayerPrefs.SetInt("COLLECTION" + this.itemID + GlobalData.worldID, collectionCount);
					}
					else if (this.isFlowerPack())
					{
						addedCount = MonoInstance<World>.instance.flowerPackage.AddItem(this.itemID, this.amount, this.durability);
						MonoInstance<World>.instance.flowerPackage.SwitchItem(shortBarSlot, MonoInstance<World>.instance.flowerPackage.AddItemIndex(this.itemID));
						int collectionCount = PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0);
						collectionCount += addedCount;
						PlayerPrefs.SetInt("COLLECTION" + this.itemID + GlobalData.worldID, collectionCount);
						Debug.Log("COLLECTION + this.itemID + GlobalData.worldID == " + PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0));
					}
					else if (this.isToolPack())
					{
						addedCount = MonoInstance<World>.instance.toolPackage.AddItem(this.itemID, this.amount, this.durability);
						MonoInstance<World>.instance.toolPackage.SwitchItem(shortBarSlot, MonoInstance<World>.instance.toolPackage.AddItemIndex(this.itemID));
						int collectionCount = PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0);
						collectionCount += addedCount;
						PlayerPrefs.SetInt("COLLECTION" + this.itemID + GlobalData.worldID, collectionCount);
						Debug.Log("COLLECTION + this.itemID + GlobalData.worldID == " + PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0));
					}
					else if (this.isFoodPack())
					{
						addedCount = MonoInstance<World>.instance.foodPackage.AddItem(this.itemID, this.amount, this.durability);
						MonoInstance<World>.instance.foodPackage.SwitchItem(shortBarSlot, MonoInstance<World>.instance.foodPackage.AddItemIndex(this.itemID));
						int collectionCount = PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0);
						collectionCount += addedCount;
						PlayerPrefs.SetInt("COLLECTION" + this.itemID + GlobalData.worldID, collectionCount);
						Debug.Log("COLLECTION + this.itemID + GlobalData.worldID == " + PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0));
					}
					else
					{
						addedCount = MonoInstance<World>.instance.itemPackage.AddItem(this.itemID, this.amount, this.durability);
						int itemIndex = MonoInstance<World>.instance.itemPackage.AddItemIndex(this.itemID);
						MonoInstance<World>.instance.itemPackage.SwitchItem(shortBarSlot, itemIndex);
						int collectionCount = PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0);
						collectionCount += addedCount;
						PlayerPrefs.SetInt("COLLECTION" + this.itemID + GlobalData.worldID, collectionCount);
						Debug.Log("COLLECTION + this.itemID + GlobalData.worldID == " + PlayerPrefs.GetInt("COLLECTION" + this.itemID + GlobalData.worldID, 0));
					}
					// What the bag did not accept stays on the ground, waiting for room.
					if (addedCount >= this.amount)
					{
						this.Recycle(true);
					}
					else
					{
						// Partial pickup example: amount 10 with 4 added leaves 6 on the ground.
						// Clearing hasCollected makes the next frame redo the capacity check.
						this.amount -= addedCount;
						this.hasCollected = false;
					}
					// The pickup sound and short-bar refresh run on every contact, even when
					// addedCount is 0.
					MonoInstance<AudioManager>.instance.PlayPickUpAudio();
					MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
				}
			}
		}
	}

	/// <summary>
	/// Returns true for IDs 58 to 157 or the listed single IDs, unless the flower or furniture list
	/// claims them. For example, 59 is in range but is a flower, and 84 is in range but is
	/// furniture, so both return false.
	/// </summary>
	public bool isItemPack()
	{
		if ((this.itemID >= 58 && this.itemID <= 157) || (this.itemID == 1 || this.itemID == 12 || this.itemID == 5 || this.itemID == 4 || this.itemID == 6 || this.itemID == 16 || this.itemID == 33 || this.itemID == 44 || this.itemID == 45 || this.itemID == 33 || this.itemID == 36))
		{
			if (this.isFlowerPack())
			{
				return false;
			}
			if (this.isFurnaturePack())
			{
				return false;
			}
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool isFlowerPack()
	{
		if (this.itemID == 42 || this.itemID == 8 || this.itemID == 41 || this.itemID == 26 || this.itemID == 25 || this.itemID == 58 || this.itemID == 59 || this.itemID == 60 || this.itemID == 23 || this.itemID == 38 || this.itemID == 61 || this.itemID == 63 || this.itemID == 24 || this.itemID == 39 || this.itemID == 65 || this.itemID == 68 || this.itemID == 70 || this.itemID == 72 || this.itemID == 74 || this.itemID == 75 || this.itemID == 49 || this.itemID == 34 || this.itemID == 40 || this.itemID == 43 || this.itemID == 76 || this.itemID == 77 || this.itemID == 79)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Exactly two tools qualify, matched against the ids of Item.woodSword and
	/// Item.darkIronPickaxe rather than fixed numbers.
	/// </summary>
	public bool isToolPack()
	{
		return this.itemID == Item.woodSword.id || this.itemID == Item.darkIronPickaxe.id;
	}

	public bool isFoodPack()
	{
		return this.itemID == 282 || this.itemID == 284 || this.itemID == 322 || this.itemID == 319 || this.itemID == 320 || this.itemID == 321 || this.itemID == 346 || this.itemID == 306 || this.itemID == 345 || this.itemID == 290 || this.itemID == 316;
	}

	public bool isFurnaturePack()
	{
		if (this.itemID == 9 || this.itemID == 244 || this.itemID == 186 || this.itemID == 187 || this.itemID == 188 || this.itemID == 245 || this.itemID == 11 || this.itemID == 239 || this.itemID == 189 || this.itemID == 190 || this.itemID == 247 || this.itemID == 84 || this.itemID == 241 || this.itemID == 92 || this.itemID == 67 || this.itemID == 107)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The entity is not filled in here. The data is turned into a request that
	/// FallObjectController carries out later.
	/// </summary>
	public override void Create(NbtCompound entityCompound)
	{
		Vector3 spawnPos = new Vector3(entityCompound.Get<NbtFloat>("x").Value, entityCompound.Get<NbtFloat>("y").Value, entityCompound.Get<NbtFloat>("z").Value);
		Vector3i centerChunk = Vector3i.Zero;
		// Older data without cx/cz makes the Get calls fail. The empty catch then leaves the
		// center chunk at Vector3i.Zero, while the other keys have no such guard.
		try
		{
			centerChunk = new Vector3i(entityCompound.Get<NbtInt>("cx").Value, 0, entityCompound.Get<NbtInt>("cz").Value);
		}
		catch
		{
		}
		MonoInstance<FallObjectController>.instance.AddCreateRequest(new FallObjectCreateRequest(spawnPos, entityCompound.Get<NbtInt>("itemID").Value, entityCompound.Get<NbtInt>("amount").Value, entityCompound.Get<NbtInt>("durability").Value, centerChunk));
	}

	public override NbtCompound GetNbtData()
	{
		// The keys match those Create reads. cx/cz store the world's oldCenterAxis, not a chunk
		// taken from this item.
		return new NbtCompound
		{
			Tags = 
			{
				new NbtInt("id", this.entityID),
				new NbtFloat("x", this.lastPosition.x),
				new NbtFloat("y", this.lastPosition.y),
				new NbtFloat("z", this.lastPosition.z),
				new NbtInt("cx", MonoInstance<World>.instance.oldCenterAxis.x),
				new NbtInt("cz", MonoInstance<World>.instance.oldCenterAxis.z),
				new NbtInt("itemID", this.itemID),
				new NbtInt("amount", this.amount),
				new NbtInt("durability", this.durability)
			}
		};
	}

	public override bool IsStaticEntity()
	{
		// True only while the item is being pulled toward the player.
		return this.hasCollected;
	}

	/// <summary>
	/// The swept box gives the candidate colliders once. Then y, x and z are clamped in that order,
	/// each offset applied before the next axis is tested.
	/// </summary>
	public override void MoveEntity(float x, float y, float z)
	{
		float originalX = x;
		float originalY = y;
		float originalZ = z;
		List<PhysicsHelper.CollideInfo> collidingAABBs = PhysicsHelper.GetCollidingAABBs(this, this.aabb.AddCoord(x, y, z), false, true, Entity.CollideLayer.All);
		for (int i = 0; i < collidingAABBs.Count; i++)
		{
			// More than 3 seconds after timeFlag, vertical resolution switches to the float-up
			// variant, so an item still stuck in a block can rise out.
			if (MonoInstance<TimeManager>.instance.time - this.timeFlag > 3f)
			{
				y = collidingAABBs[i].aabb.CalculateYOffsetFloatUp(this.aabb, y);
			}
			else
			{
				y = collidingAABBs[i].aabb.CalculateYOffset(this.aabb, y);
			}
		}
		this.aabb.Offset(0f, y, 0f);
		for (int j = 0; j < collidingAABBs.Count; j++)
		{
			// Once a collider has clamped the move to zero, the remaining boxes are skipped.
			if (x == 0f)
			{
				break;
			}
			x = collidingAABBs[j].aabb.CalculateXOffset(this.aabb, x);
		}
		this.aabb.Offset(x, 0f, 0f);
		for (int k = 0; k < collidingAABBs.Count; k++)
		{
			if (z == 0f)
			{
				break;
			}
			z = collidingAABBs[k].aabb.CalculateZOffset(this.aabb, z);
		}
		this.aabb.Offset(0f, 0f, z);
		this.nextPosition = this.aabb.getPos();
		this.isCollidedHorizontally = (!Mathf.Approximately(originalX, x) || !Mathf.Approximately(originalZ, z));
		this.isCollidedVertically = !Mathf.Approximately(originalY, y);
		// Grounded means a downward move was cut short. For example, a requested y of -0.5 reduced
		// to -0.2 counts, but a cut upward move only sets isCollidedVertically.
		this.isGrounded = (!Mathf.Approximately(originalY, y) && originalY < 0f);
	}

	public override void Recycle(bool removeFromChunk = false)
	{
		if (removeFromChunk)
		{
			// The chunk record is cleared here, while the object itself leaves through the
			// controller's recycle queue.
			this.ResetSavedChunk();
		}
		MonoInstance<FallObjectController>.instance.AddRecycleRequest(this);
	}

	public override void Reset()
	{
		base.Reset();
		this.hasCollected = false;
		this.isGravity = true;
		// Restarting timeFlag resets the pickup cooldown, the 300-second lifetime and the 3-second
		// float-up delay. Without a TimeManager the old value stays.
		if (MonoInstance<TimeManager>.instance != null)
		{
			this.timeFlag = MonoInstance<TimeManager>.instance.time;
		}
	}

	protected override void StartInternal()
	{
		base.StartInternal();
		this.animRoot.Play();
	}

	protected override void UpdateInternal()
	{
		if (this.isGrounded)
		{
			// Zeroing horizontal velocity on the ground stops a landed item from sliding.
			this.velocity.x = (this.velocity.z = 0.0f);
		}
		// 90 degrees per second about y is one full turn every 4 seconds.
		this.animRoot.transform.localEulerAngles += new Vector3(0f, 90f, 0f) * Time.deltaTime;
		this.Collect();
		this.UpdateSavedChunk();
	}

	/// <summary>
	/// Seconds after timeFlag before any pickup check runs.
	/// </summary>
	private const float COLLECT_COOL_TIME = 1f;

	/// <summary>
	/// Seconds an uncollected item may lie before Collect recycles it outside the tutorial.
	/// </summary>
	private const float RECYLE_TIME = 300f;

	public int itemID;

	public int amount;

	public int durability;

	public Animation animRoot;

	/// <summary>
	/// Collect uses this player's life, position and box.
	/// </summary>
	public EntityPlayer entityPlayer;

	/// <summary>
	/// True from a passed capacity check until the item is added, partly added or the player dies.
	/// </summary>
	public bool hasCollected;

	public MeshFilter modelMeshFilter;

	/// <summary>
	/// Game time of the last Reset. The cooldown, lifetime and float-up checks all count from it.
	/// </summary>
	private float timeFlag;
}
