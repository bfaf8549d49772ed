using System.Collections.Generic;
using UnityEngine;
using LibNbt.Tags;

/// <summary>
/// Base of everything that moves in the world: position, box, velocity and the flags the physics
/// step sets. Subclasses hook in through AwakeInternal, StartInternal and UpdateInternal.
/// </summary>
public class Entity : MonoBehaviour
{
	/// <summary>
	/// What a moving box collides with besides blocks.
	/// </summary>
	public enum CollideLayer
	{
		All,
		Animal
	}

	/// <summary>
	/// Downward acceleration in blocks per second squared, and the fastest fall.
	/// </summary>
	public const float GRAVITY = 25f;
	public const float MAX_FALL_SPEED = 40f;
	public const float SAFE_FALL_HEIGHT = 3f;

	/// <summary>
	/// Entities whose objects are active: the boxes that rays and moving boxes may hit.
	/// </summary>
	public static List<Entity> activeEntities = new List<Entity>();

	public int entityID;
	public float Height;
	public float Width;

	public Material entityMaterial;
	public MeshRenderer[] entityRenderers;
	protected Material clonedMaterial;

	public AABB aabb;
	public Vector3 velocity;
	public Vector3 pushVelocity;
	/// <summary>
	/// The entities whose moves make up this one's push velocity.
	/// </summary>
	public List<Entity> pushedBy = new List<Entity>();
	public Vector3 nextPosition;
	public Vector3 lastPosition;
	public Quaternion lastRotation;
	public float moveSpeed;
	/// <summary>
	/// How far the entity has fallen since it last stood, swam or rose.
	/// </summary>
	public float fallDistance;

	public bool isGrounded;
	public bool isInWater;
	public bool isOnWater;
	public bool isGravity = true;
	public bool isCollidedHorizontally;
	public bool isCollidedVertically;
	public bool canAutoSwing;

	/// <summary>
	/// The chunk this entity is kept in for saving, if any.
	/// </summary>
	public bool hasSavedChunk;
	public int savedChunkX;
	public int savedChunkZ;

	public Vector3 pos
	{
		get
		{
			return transform.position;
		}
		set
		{
			transform.position = value;
		}
	}

	void Awake()
	{
		AwakeInternal();
	}

	void Start()
	{
		StartInternal();
	}

	protected void Update()
	{
		UpdateInternal();
		if (!IsStaticEntity())
		{
			UpdatePhysics();
		}
	}

	void OnEnable()
	{
		activeEntities.Add(this);
	}

	void OnDisable()
	{
		activeEntities.Remove(this);
	}

	/// <summary>
	/// One physics step: gravity (weaker in water), the move by velocity against the blocks, then
	/// the water flags.
	/// </summary>
	protected void UpdatePhysics()
	{
		float deltaTime = Time.deltaTime;
		if (deltaTime <= 0f)
		{
			return;
		}
		// Nothing moves until the world is loaded around the entity.
		World world = MonoInstance<World>.instance;
		if (world == null || !world.isLoaded)
		{
			return;
		}
		int blockX = Mathf.FloorToInt(pos.x) + world.centerAxis.x;
		int blockZ = Mathf.FloorToInt(pos.z) + world.centerAxis.z;
		if (!world.map.IsBlockExist(blockX, 0, blockZ))
		{
			return;
		}
		RefreshAABB();
		if (isGravity)
		{
			if (isInWater)
			{
				// Water slows the fall; a swimming creature drifts up instead.
				velocity.y = canAutoSwing ? Mathf.Min(velocity.y + GRAVITY * 0.2f * deltaTime, 1f) : Mathf.Max(velocity.y - GRAVITY * 0.2f * deltaTime, -2f);
			}
			else
			{
				velocity.y = Mathf.Max(velocity.y - GRAVITY * deltaTime, -MAX_FALL_SPEED);
			}
		}
		lastPosition = pos;
		lastRotation = transform.rotation;
		MoveEntity(velocity.x * deltaTime, velocity.y * deltaTime, velocity.z * deltaTime);
		pos = nextPosition;
		if (isCollidedVertically)
		{
			velocity.y = 0f;
		}
		pushVelocity *= Mathf.Max(0f, 1f - 5f * deltaTime);
		UpdateWaterState();
		// A landing after a long fall hurts: a point for each block past SAFE_FALL_HEIGHT.
		if (pos.y < lastPosition.y)
		{
			fallDistance += lastPosition.y - pos.y;
		}
		else if (velocity.y > 0f)
		{
			fallDistance = 0f;
		}
		if (isGrounded || isInWater)
		{
			if (isGrounded && fallDistance > SAFE_FALL_HEIGHT)
			{
				OnDamage(DamageType.Fall, Mathf.Floor(fallDistance - SAFE_FALL_HEIGHT));
			}
			fallDistance = 0f;
		}
	}

	/// <summary>
	/// In water: a water block overlaps the lower half of the box. On water: water just under the
	/// feet.
	/// </summary>
	protected void UpdateWaterState()
	{
		World world = MonoInstance<World>.instance;
		if (world == null || world.map == null)
		{
			return;
		}
		Vector3i axis = world.centerAxis;
		int x = Mathf.FloorToInt(pos.x) + axis.x;
		int z = Mathf.FloorToInt(pos.z) + axis.z;
		isInWater = IsWaterAt(world.map, x, Mathf.FloorToInt(pos.y + Height * 0.4f) + axis.y, z);
		isOnWater = !isInWater && IsWaterAt(world.map, x, Mathf.FloorToInt(pos.y - 0.1f) + axis.y, z);
	}

	static bool IsWaterAt(Map map, int x, int y, int z)
	{
		Block block = map.GetBlock(x, y, z);
		return block != null && block.IsWater();
	}

	protected virtual void AwakeInternal()
	{
		if(entityMaterial != null)
		{
			// The material is cloned so light and tint changes stay on this entity.
			clonedMaterial = Instantiate(entityMaterial) as Material;
			foreach(MeshRenderer entityRenderer in entityRenderers)
			{
				entityRenderer.material = clonedMaterial;
			}
		}
	}

	protected virtual void StartInternal()
	{
	}

	/// <summary>
	/// By default the entity is saved with the chunk it stands in.
	/// </summary>
	protected virtual void UpdateInternal()
	{
		UpdateSavedChunk();
	}

	/// <summary>
	/// Restores the position saved by GetNbtData.
	/// </summary>
	public virtual void Create(NbtCompound entityCompound)
	{
		pos = new Vector3(entityCompound.Get<NbtFloat>("x").Value, entityCompound.Get<NbtFloat>("y").Value, entityCompound.Get<NbtFloat>("z").Value);
		Reset();
		RefreshAABB();
	}

	public virtual NbtCompound GetNbtData()
	{
		NbtCompound compound = new NbtCompound();
		compound.Tags.Add(new NbtInt("id", entityID));
		compound.Tags.Add(new NbtFloat("x", lastPosition.x));
		compound.Tags.Add(new NbtFloat("y", lastPosition.y));
		compound.Tags.Add(new NbtFloat("z", lastPosition.z));
		return compound;
	}

	public virtual bool IsStaticEntity()
	{
		return false;
	}

	/// <summary>
	/// Moves the box by (x, y, z) as far as the blocks let it, Y first, then X, then Z; the
	/// result is in nextPosition and the collision flags.
	/// </summary>
	public virtual void MoveEntity(float x, float y, float z)
	{
		float wantedX = x;
		float wantedY = y;
		float wantedZ = z;
		List<PhysicsHelper.CollideInfo> boxes = PhysicsHelper.GetCollidingAABBs(this, aabb.AddCoord(x, y, z), false, true, CollideLayer.All);
		for (int i = 0; i < boxes.Count; i++)
		{
			y = boxes[i].aabb.CalculateYOffset(aabb, y);
		}
		aabb.Offset(0f, y, 0f);
		for (int i = 0; i < boxes.Count; i++)
		{
			x = boxes[i].aabb.CalculateXOffset(aabb, x);
		}
		aabb.Offset(x, 0f, 0f);
		for (int i = 0; i < boxes.Count; i++)
		{
			z = boxes[i].aabb.CalculateZOffset(aabb, z);
		}
		aabb.Offset(0f, 0f, z);
		nextPosition = aabb.getPos();
		isCollidedHorizontally = !Mathf.Approximately(wantedX, x) || !Mathf.Approximately(wantedZ, z);
		isCollidedVertically = !Mathf.Approximately(wantedY, y);
		isGrounded = isCollidedVertically && wantedY < 0f;
	}

	public virtual void OnDamage(DamageType damageType, float amount)
	{
		// Entities without health ignore damage.
	}

	public virtual void OnDamage(DamageType damageType, float amount, int buffLevel)
	{
		OnDamage(damageType, amount);
	}

	/// <summary>
	/// After a move of (x, y, z), the creatures this box now touches are pushed the same way.
	/// </summary>
	public void PushEntity(float x, float y, float z)
	{
		float deltaTime = Time.deltaTime;
		if (deltaTime <= 0f || (x == 0f && z == 0f))
		{
			return;
		}
		List<PhysicsHelper.CollideInfo> touching = PhysicsHelper.GetCollidingAABBs(this, aabb, true, false, CollideLayer.Animal);
		for (int i = 0; i < touching.Count; i++)
		{
			Entity other = touching[i].entity;
			if (other != null)
			{
				// A push doesn't come back to an entity whose move is in it: that one gets this move alone.
				Vector3 push = new Vector3(x / deltaTime, 0f, z / deltaTime);
				other.pushedBy.Clear();
				if (pushedBy.Contains(other))
				{
					push -= pushVelocity;
				}
				else
				{
					other.pushedBy.AddRange(pushedBy);
				}
				other.pushedBy.Add(this);
				other.pushVelocity = push;
			}
		}
	}

	/// <summary>
	/// Takes the entity out of the world; the pools of the subclasses keep it for reuse.
	/// </summary>
	public virtual void Recycle(bool removeFromChunk = false)
	{
		if (removeFromChunk)
		{
			ResetSavedChunk();
		}
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Rebuilds the box from the position: Width wide, Height tall, standing on pos.
	/// </summary>
	public void RefreshAABB()
	{
		Vector3 p = pos;
		float half = Width * 0.5f;
		if (aabb == null)
		{
			aabb = new AABB();
		}
		aabb.minX = p.x - half;
		aabb.minY = p.y;
		aabb.minZ = p.z - half;
		aabb.maxX = p.x + half;
		aabb.maxY = p.y + Height;
		aabb.maxZ = p.z + half;
	}

	/// <summary>
	/// Clears the motion state and puts the box at the position, for an entity taken from a pool
	/// or spawned anew; the velocity stays as the caller set it (a thrown item's throw).
	/// </summary>
	public virtual void Reset()
	{
		RefreshAABB();
		pushVelocity = Vector3.zero;
		fallDistance = 0f;
		lastPosition = pos;
		lastRotation = transform.rotation;
		nextPosition = pos;
		isGrounded = false;
		isInWater = false;
		isOnWater = false;
		isCollidedHorizontally = false;
		isCollidedVertically = false;
	}

	public void ResetSavedChunk()
	{
		MarkSavedChunkDirty();
		hasSavedChunk = false;
	}

	/// <summary>
	/// Keeps the chunk the entity now stands in as the one it is saved with.
	/// </summary>
	public void UpdateSavedChunk()
	{
		World world = MonoInstance<World>.instance;
		if (world == null)
		{
			return;
		}
		int chunkX = (Mathf.FloorToInt(pos.x) + world.centerAxis.x) >> 4;
		int chunkZ = (Mathf.FloorToInt(pos.z) + world.centerAxis.z) >> 4;
		// The chunk it leaves must be saved without it.
		if (chunkX != savedChunkX || chunkZ != savedChunkZ)
		{
			MarkSavedChunkDirty();
		}
		savedChunkX = chunkX;
		savedChunkZ = chunkZ;
		hasSavedChunk = true;
		MarkSavedChunkDirty();
	}

	/// <summary>
	/// The chunk file holds the entities saved with the chunk, so a change of them is a change of
	/// the chunk (Map.SaveDirtChunks).
	/// </summary>
	void MarkSavedChunkDirty()
	{
		World world = MonoInstance<World>.instance;
		if (hasSavedChunk && world != null && world.map != null && world.map.IsChunkExist(savedChunkX, savedChunkZ))
		{
			world.map.GetChunk(savedChunkX, savedChunkZ).isBlockDirty = true;
		}
	}
}
