/*
 * Keeps track of the package entry the player is holding and shows a matching model: the bare
 * hand, a tool model, a flat item plane or a generated block mesh. It hands input behaviour to the
 * HandState chosen for that item, and forwards its per-frame Update to that state. It also runs
 * the magic and gain cooldowns and a drop timer. Once an item is taken in hand, the timer drops
 * the whole stack at the player's feet after 2.3 seconds, unless CancelDropItem, ResetStates or a
 * non-interruptible state clears the flag first. The HandState singletons are static, so Awake
 * must run before any item is set, and OnDestroy clears them.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class HandHolder : MonoBehaviour
{
    /// <summary>
    /// Seconds after dropTimeFlag before the drop progress appears.
    /// </summary>
    private const float DROPPING_PREPARE_TIME = 0.3f;

    /// <summary>
    /// Seconds over which the drop progress runs from 0 to 1 once the prepare time has passed.
    /// </summary>
    private const float DROPPING_DURTION = 2f;

    public PlayerAnimationController animationController;
	
	public Transform arrowSpawnPos;
	
	public Transform magicSpawnPos;
	
	public EntityPlayer player;
	
	public GameObject ojHand;
	
	public MeshFilter blockMeshFilter;
	
	public GameObject itemPlane;
	
	public GameObject[] ojTools;
	
	/// <summary>
	/// Item id of the held item, or -1 for the bare hand; the food states compare it with an
	/// animal's feed item id.
	/// </summary>
	[HideInInspector]
	public int currentHoldItemId = -1;
	
	/// <summary>
	/// The model now shown; it is deactivated before another one is picked, so only one is active
	/// at a time.
	/// </summary>
	private GameObject ojCurrentHold;
	
	/// <summary>
	/// The large negative start makes the first cooldown check pass at once.
	/// </summary>
	private float lastShootTime = -1000f;
	
	private float lastGainTime = -1000f;
	
	/// <summary>
	/// The current behaviour; it is only replaced through SetHoldItem, which interrupts the old
	/// state first.
	/// </summary>
	[HideInInspector]
	public HandState state;
	
	/// <summary>
	/// Either null (bare hand), ItemPackageEntry.emptyPackageEntry, or an entry that lives in one
	/// of the World packages and is changed in place.
	/// </summary>
	private ItemPackageEntry holdPackageEntry;
	
	/// <summary>
	/// Armed by SetHoldItem whenever an item is in hand, and cleared by cancel, reset, a
	/// non-interruptible state or the drop itself.
	/// </summary>
	private bool isInDropping;
	
	/// <summary>
	/// Time of the last SetHoldItem call; the drop progress is measured from here.
	/// </summary>
	private float dropTimeFlag;
	
	public static HandHolder _instance;
	
	/// <summary>
	/// Builds the shared states before anything can call SetHoldItem, then publishes the static
	/// instance.
	/// </summary>
	private void Awake()
	{
		this.ojCurrentHold = this.ojHand;
		HandState.InitializeAllHandStates(this);
		this.state = HandState.free;
		_instance = this;
	}
	
	/// <summary>
	/// With no entry the hand counts as usable; otherwise the held entry needs durability above
	/// zero.
	/// </summary>
	public bool IsDurability()
	{
		return this.holdPackageEntry == null || this.holdPackageEntry.durability > 0;
	}
	
	public void CancelDropItem()
	{
		this.isInDropping = false;
	}
	
	/// <summary>
	/// Swaps the item in the held entry in place, for example a milk bottle for an empty bottle.
	/// One of the old id is taken from the item package and one of the new id is added.
	/// forceRefresh is needed because the entry reference does not change, so SetHoldItem would
	/// otherwise skip the model update.
	/// </summary>
	public void ChangeCurrentHoldItem(int itemID)
	{
		if (this.holdPackageEntry.id >= 0)
		{
			World.instance.itemPackage.RemoveItemCount(this.holdPackageEntry.id, 1);
		}
		if (itemID >= 0)
		{
			World.instance.itemPackage.AddItemCount(itemID, 1);
		}
		this.holdPackageEntry.id = itemID;
		this.SetHoldItem(this.holdPackageEntry, true);
		this.CancelDropItem();
		GameSceneController.instance.uiPlaying.RefreshShortPackage();
	}
	
	/// <summary>
	/// Reapplies the material only on a held sword, passing the player's current enchant type so a
	/// changed enchant shows on the model.
	/// </summary>
	public void ChangeCurrentHoldItemMaterial()
	{
		ItemCommonProperty itemProperty = Item.GetItemProperty(this.currentHoldItemId);
		if (itemProperty != null && itemProperty.itemType == ItemType.Tool)
		{
			ItemToolProperty itemToolProperty = itemProperty as ItemToolProperty;
			if (itemToolProperty.toolType == ToolType.Sword)
			{
				ChangeItemMaterial changeItemMaterial = this.ojCurrentHold.GetComponent<ChangeItemMaterial>();
				if (changeItemMaterial != null && itemToolProperty.toolType == ToolType.Sword)
				{
					changeItemMaterial.SetMaterial(itemToolProperty.itemMaterial, this.player.skillManager.enchantType);
				}
			}
		}
	}
	
	/// <summary>
	/// Gives 0 for the bare hand (null entry) or an empty entry with a negative id.
	/// </summary>
	public int GetCurrentHoldItemCount()
	{
		return (this.holdPackageEntry != null && this.holdPackageEntry.id >= 0) ? this.holdPackageEntry.count : 0;
	}
	
	/// <summary>
	/// Drops back to the empty entry only when the removed entry is the very one in hand.
	/// </summary>
	public void HandleRemoveItem(ItemPackageEntry itemEntry)
	{
		if (this.holdPackageEntry == itemEntry)
		{
			this.SetHoldItem(ItemPackageEntry.emptyPackageEntry, false);
		}
	}
	
	private void LateUpdate()
	{
		// Uses the larger horizontal velocity component as the walk speed; for velocity (3, -9,
		// -4) this gives 4, and vertical motion is ignored.
		this.MoveSpeedUpdate(Mathf.Max(Mathf.Abs(this.player.velocity.x), Mathf.Abs(this.player.velocity.z)));
	}
	
	public void MoveSpeedUpdate(float speed)
	{
		// While the bow is drawn or food is being eaten, the state cannot be interrupted and the
		// walk speed is left as it was.
		if (this.state.CanBeInterrupt())
		{
			this.animationController.SetWalkSpeed(speed);
		}
	}
	
	private void OnDestroy()
	{
		HandState.ReleaseAllStates();
	}
	
	public void OnHit()
	{
		this.animationController.PlayHitAnimation();
	}
	
	public void OnShootMagic()
	{
		// Only these three projectile types count as a learned attack magic; any other shows the
		// not-learned message.
		if (this.player.skillManager.magicType == ProjectileType.Fireball || this.player.skillManager.magicType == ProjectileType.IceLance || this.player.skillManager.magicType == ProjectileType.Arcana)
		{
			// The cooldown is tested first, so UseMagic is only called with the cost once the
			// cooldown has run out.
			if (TimeManager.instance.time - this.lastShootTime >= this.player.skillManager.MagicCoolTime && this.player.skillManager.UseMagic(this.player.skillManager.MagicCost))
			{
				this.animationController.PlayFireAnimation();
				// The spawn point is moved ahead by one frame of player velocity, so a moving
				// player does not outrun the projectile.
				ProjectileFactory.instance.Create(this.player.skillManager.magicType, this.magicSpawnPos.position + this.player.velocity * Time.deltaTime, this.magicSpawnPos.rotation, UnityEngine.Camera.main.transform.rotation, this.player.skillManager.MagicSpeed, this.player.skillManager.MagicDamage, Entity.CollideLayer.Animal, this.player.pos, this.player.skillManager.MagicLevel);
				AudioManager.instance.PlayMagicAudio(this.player.skillManager.magicType);
				this.lastShootTime = TimeManager.instance.time;
				this.player.OnActionComplete(PlayerAction.MagicAttack, 1f);
			}
		}
		else
		{
			GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_not_learn"]);
		}
	}
	
	/// <summary>
	/// While cooling down, this gives the seconds since the last cast. Once ready, or when the cool
	/// time is zero or less, it gives the cool time plus 2. With a cool time of 5, it gives 3 after
	/// three seconds and 7 after six.
	/// </summary>
	public float MagicCoolTime
	{
		get
		{
			float magicCoolTime = this.player.skillManager.MagicCoolTime;
			return (magicCoolTime <= 0f || TimeManager.instance.time - this.lastShootTime >= magicCoolTime) ? (magicCoolTime + 2f) : (TimeManager.instance.time - this.lastShootTime);
		}
		set
		{
			// Moves lastShootTime so the elapsed time equals value; 0 restarts the full cooldown.
			this.lastShootTime = TimeManager.instance.time - value;
		}
	}
	
	public float MagicCoolTimeRatio
	{
		get
		{
			float magicCoolTime = this.player.skillManager.MagicCoolTime;
			// Elapsed time over the cool time while cooling (3 of 5 seconds gives 0.6), or 2 once
			// ready.
			return (magicCoolTime <= 0f || TimeManager.instance.time - this.lastShootTime >= magicCoolTime) ? 2f : ((TimeManager.instance.time - this.lastShootTime) / magicCoolTime);
		}
	}
	
	public void OnStartGainMagic()
	{
		if (this.player.skillManager.gainType != GainType.None)
		{
			// Same order as for magic: cooldown first, then the cost through UseMagic.
			if (TimeManager.instance.time - this.lastGainTime >= this.player.skillManager.GainCoolTime && this.player.skillManager.UseMagic(this.player.skillManager.GainCost))
			{
				// The screen effect and the audio play for any learned gain type, not only the
				// three handled below.
				GameSceneController.instance.uiGainMagic.PlayAnimScreenEffect(this.player.skillManager.gainType);
				if (this.player.skillManager.gainType == GainType.Heal)
				{
					this.player.buffController.SetBuff(GainType.Heal, this.player.skillManager.GainAddition, this.player.skillManager.GainDuration);
				}
				else if (this.player.skillManager.gainType == GainType.Defence)
				{
					this.player.buffController.SetBuff(GainType.Defence, this.player.skillManager.GainAddition, this.player.skillManager.GainDuration);
				}
				else if (this.player.skillManager.gainType == GainType.Hypnosis)
				{
					// GainAddition is used as a radius and squared so it can be compared with
					// sqrMagnitude. With 5, the bound is 25: an animal 4 away (16) falls asleep,
					// while one exactly 5 away does not, because the test is strict.
					float radiusSquared = this.player.skillManager.GainAddition;
					radiusSquared *= radiusSquared;
					for (int i = 0; i < AnimalCreator.instance.usingEntityTable.Length; i++)
					{
						for (int j = 0; j < AnimalCreator.instance.usingEntityTable[i].Count; j++)
						{
							EntityLiving entityLiving = AnimalCreator.instance.usingEntityTable[i][j];
							if ((this.player.pos - entityLiving.pos).sqrMagnitude < radiusSquared)
							{
								entityLiving.buffController.SetBuff(BuffType.Sleep, this.player.skillManager.GainLevel);
							}
						}
					}
				}
				AudioManager.instance.PlayMagicAudio(this.player.skillManager.gainType);
				this.lastGainTime = TimeManager.instance.time;
			}
		}
		else
		{
			GameSceneController.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_not_learn"]);
		}
	}
	
	public float GainCoolTime
	{
		get
		{
			float gainCoolTime = this.player.skillManager.GainCoolTime;
			return (gainCoolTime <= 0f || TimeManager.instance.time - this.lastGainTime >= gainCoolTime) ? (gainCoolTime + 2f) : (TimeManager.instance.time - this.lastGainTime);
		}
		set
		{
			this.lastGainTime = TimeManager.instance.time - value;
		}
	}
	
	public float GainCoolTimeRatio
	{
		get
		{
			float gainCoolTime = this.player.skillManager.GainCoolTime;
			return (gainCoolTime <= 0f || TimeManager.instance.time - this.lastGainTime >= gainCoolTime) ? 2f : ((TimeManager.instance.time - this.lastGainTime) / gainCoolTime);
		}
	}
	
	/// <summary>
	/// Wears down only tool items; any other held item leaves the method before the UI refresh.
	/// </summary>
	public void ReduceToolDurability()
	{
		if (this.holdPackageEntry != null && this.holdPackageEntry.id >= 0)
		{
			ItemCommonProperty itemProperty = Item.GetItemProperty(this.holdPackageEntry.id);
			if (itemProperty != null && itemProperty.itemType == ItemType.Tool)
			{
				this.holdPackageEntry.ReduceDurability();
			}
			else
			{
				return;
			}
			GameSceneController.instance.uiPlaying.RefreshShortPackage();
			// A worn-out tool loses one from its stack; with a count of one, this empties the
			// hand.
			if (this.holdPackageEntry.durability <= 0)
			{
				this.RemoveCurrentHoldItem(false);
			}
		}
	}
	
	public void RemoveCurrentHoldItem(bool removeAll = false)
	{
		ItemPackageEntry entry = this.holdPackageEntry;
		if (entry != null && entry.id >= 0 && entry.count > 0)
		{
			// Takes the whole stack when removeAll is set and one item otherwise, so a stack of 7
			// falls to 0 or to 6.
			int count = removeAll ? entry.count : 1;
			World world = World.instance;
			// The entry belongs to one of the packages, which keeps the count of each id; an empty
			// entry leaves its slot. The item package's quick bar also links the other packages'
			// entries, so it is searched last.
			if (Holds(world.foodPackage.foodEntrys, entry))
			{
				world.foodPackage.RemoveItem(entry, count);
			}
			else if (Holds(world.flowerPackage.flowerEntrys, entry))
			{
				world.flowerPackage.RemoveItem(entry, count);
			}
			else if (Holds(world.furnaturePackage.furnatureEntrys, entry))
			{
				world.furnaturePackage.RemoveItem(entry, count);
			}
			else if (Holds(world.itemPackage.itemEntrys, entry))
			{
				world.itemPackage.RemoveItem(entry, count);
			}
			else
			{
				// An entry in none of the four searched packages, for example one in the tool
				// package, is decremented directly.
				entry.count -= count;
			}
			// Once spent, every slot that still points at the entry is replaced with the shared
			// empty entry, so no package or quick bar keeps a dead reference.
			if (entry.count <= 0)
			{
				Clear(world.itemPackage.itemEntrys, entry);
				Clear(world.foodPackage.foodEntrys, entry);
				Clear(world.flowerPackage.flowerEntrys, entry);
				Clear(world.furnaturePackage.furnatureEntrys, entry);
				Clear(world.toolPackage.toolEntrys, entry);
				if (this.holdPackageEntry == entry)
				{
					this.SetHoldItem(ItemPackageEntry.emptyPackageEntry, false);
				}
			}
		}
		// The quick bar is refreshed on every call, even when nothing was removed.
		GameSceneController.instance.uiPlaying.RefreshShortPackage();
	}

	/// <summary>
	/// Tests membership with Array.IndexOf.
	/// </summary>
	private static bool Holds(ItemPackageEntry[] entries, ItemPackageEntry entry)
	{
		return System.Array.IndexOf(entries, entry) >= 0;
	}

	/// <summary>
	/// Replaces every matching slot rather than only the first.
	/// </summary>
	private static void Clear(ItemPackageEntry[] entries, ItemPackageEntry entry)
	{
		for (int i = 0; i < entries.Length; i++)
		{
			if (entries[i] == entry)
			{
				entries[i] = ItemPackageEntry.emptyPackageEntry;
			}
		}
	}
	
	public void ResetStates()
	{
		this.isInDropping = false;
	}
	
	/// <summary>
	/// Selects the new HandState, interrupts the old one and switches the shown model. Items with a
	/// UV index of 0 or more show as a tool model or a flat plane. All others show as a block mesh
	/// built from the item id. Calling it again with the same entry and no force only restarts the
	/// drop timer.
	/// </summary>
	public void SetHoldItem(ItemPackageEntry itemPackageEntry, bool forceRefresh = false)
	{
		int itemID = (itemPackageEntry != null) ? itemPackageEntry.id : -1;
		// Runs on every call, including the unchanged-entry path, so any call restarts the 2.3
		// second drop timer.
		this.dropTimeFlag = TimeManager.instance.time;
		if (forceRefresh || this.holdPackageEntry != itemPackageEntry)
		{
			// The new state is chosen by the shared HandState.SetHoldItem. A null result, meaning
			// the item fits no state, keeps the current state as it is.
			HandState handState = this.state.SetHoldItem(itemPackageEntry);
			if (handState != null)
			{
				// The old state is interrupted even when the new state is the same instance; this
				// can fire a drawn arrow, end eating or hide the compass.
				this.state.InterruptCurrentAction();
				this.state = handState;
			}
			if (itemID >= 0 && ItemMaterialController.instance.itemUVIndex[itemID] >= 0)
			{
				this.ojCurrentHold.SetActiveRecursively(false);
				// The compass shows its screen indicator instead of a model, so no model is
				// activated here.
				if (itemID == Item.compass.id)
				{
					IndicatorManager.instance.ShowCompass();
					this.currentHoldItemId = itemID;
					this.holdPackageEntry = itemPackageEntry;
					this.isInDropping = true;
				}
				else
				{
					ItemCommonProperty itemProperty = Item.GetItemProperty(itemID);
					this.currentHoldItemId = itemID;
					if (itemProperty != null && itemProperty.itemType == ItemType.Tool)
					{
						ItemToolProperty itemToolProperty = itemProperty as ItemToolProperty;
						if (itemToolProperty.toolType != ToolType.Shears)
						{
							// ojTools is indexed by the ToolType value, so its order must follow
							// that enum; shears fall through to the flat plane.
							this.ojCurrentHold = this.ojTools[(int)itemToolProperty.toolType];
							ChangeItemMaterial changeItemMaterial = this.ojCurrentHold.GetComponent<ChangeItemMaterial>();
							if (changeItemMaterial != null)
							{
								if (itemToolProperty.toolType == ToolType.Sword)
								{
									changeItemMaterial.SetMaterial(itemToolProperty.itemMaterial, this.player.skillManager.enchantType);
								}
								else
								{
									changeItemMaterial.SetMaterial(itemToolProperty.itemMaterial);
								}
							}
							this.holdPackageEntry = itemPackageEntry;
							this.ojCurrentHold.SetActiveRecursively(true);
							this.isInDropping = true;
							return;
						}
					}
					// Non-tool items and shears are drawn as a small plane mesh generated for this
					// item id.
					this.ojCurrentHold = this.itemPlane;
					World.instance.itemMeshGenerator.GenPlaneMesh(itemID, this.ojCurrentHold.GetComponent<MeshFilter>(), ItemMeshGenerator.PlaneType.Small);
					this.ojCurrentHold.SetActiveRecursively(true);
					this.holdPackageEntry = itemPackageEntry;
					this.isInDropping = true;
				}
			}
			else
			{
				this.ojCurrentHold.SetActiveRecursively(false);
				this.currentHoldItemId = itemID;
				// Id -1 means the bare hand; the entry is stored as null here rather than the
				// empty entry.
				if (this.currentHoldItemId == -1)
				{
					this.ojCurrentHold = this.ojHand;
					this.holdPackageEntry = null;
				}
				else
				{
					this.holdPackageEntry = itemPackageEntry;
					this.ojCurrentHold = this.blockMeshFilter.gameObject;
					// Any non-negative id without a UV index is treated as a BlockType for the
					// block mesh.
					World.instance.itemMeshGenerator.GenBlockMesh((BlockType)this.currentHoldItemId, this.blockMeshFilter);
					this.isInDropping = true;
				}
				this.ojCurrentHold.SetActiveRecursively(true);
			}
		}
		else if (this.holdPackageEntry != null && this.holdPackageEntry.id >= 0)
		{
			// The same item taken again arms the drop timer without rebuilding the model.
			this.isInDropping = true;
		}
	}
	
	/// <summary>
	/// Runs the drop timer each frame. After elapsed time t since dropTimeFlag passes 0.3, progress
	/// is (t - 0.3) / 2; for t = 1.3 this gives 0.5.
	/// </summary>
	private void Update()
	{
		// A busy state (drawing or eating) cancels any pending drop before the timer is checked.
		if (!this.state.CanBeInterrupt())
		{
			this.isInDropping = false;
		}
		// Gives the state its per-frame update; the food state uses this to finish eating.
		this.state.Update();
		if (this.isInDropping && TimeManager.instance.time - this.dropTimeFlag > DROPPING_PREPARE_TIME)
		{
			GameSceneController.instance.uiPlaying.ShowDropPercentage((TimeManager.instance.time - this.dropTimeFlag - DROPPING_PREPARE_TIME) / DROPPING_DURTION);
			// 2.3 is the prepare time of 0.3 plus the duration of 2, the point where the progress
			// passes 1.
			if (TimeManager.instance.time - this.dropTimeFlag > 2.3f)
			{
				this.isInDropping = false;
				if (this.holdPackageEntry.id >= 0)
				{
					// The fall object keeps the held id, count and durability before the whole
					// stack is removed from the packages.
					FallObjectController.instance.CreateFallObject(this.player.pos, this.holdPackageEntry.id, this.holdPackageEntry.count, this.holdPackageEntry.durability, true);
					this.RemoveCurrentHoldItem(true);
				}
				GameSceneController.instance.uiPlaying.HideDropPercentage();
			}
		}
		else
		{
			GameSceneController.instance.uiPlaying.HideDropPercentage();
		}
	}
	
	public ItemToolProperty HoldToolProperty
	{
		get
		{
			// If read while the state is null, this falls back to the free state instead of
			// failing.
			if (this.state == null)
			{
				this.state = HandState.free;
			}
			return this.state.GetToolProperty();
		}
	}
}
