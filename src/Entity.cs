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

	public int entityID;
	public float Height;
	public float Width;

	public Material entityMaterial;
	public MeshRenderer[] entityRenderers;
	protected Material clonedMaterial;

	public AABB aabb;
	public Vector3 velocity;
	public Vector3 pushVelocity;
	public Vector3 nextPosition;
	public Vector3 lastPosition;
	public Quaternion lastRotation;
	public float moveSpeed;

	public bool isGrounded;
	public bool isInWater;
	public bool isOnWater;
	public bool isGravity;
	public bool isCollidedHorizontally;
	public bool isCollidedVertically;
	public bool canAutoSwing;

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

	protected virtual void UpdateInternal()
	{
	}

	public virtual void Create(NbtCompound entityCompound)
	{
		throw new System.NotImplementedException();
	}

	public virtual NbtCompound GetNbtData()
	{
		throw new System.NotImplementedException();
	}

	public virtual bool IsStaticEntity()
	{
		return false;
	}

	public virtual void MoveEntity(float x, float y, float z)
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnDamage(DamageType damageType, float amount)
	{
		// Entities without health ignore damage.
	}

	public virtual void OnDamage(DamageType damageType, float amount, int buffLevel)
	{
		OnDamage(damageType, amount);
	}

	public void PushEntity(float x, float y, float z)
	{
		throw new System.NotImplementedException();
	}

	public virtual void Recycle(bool removeFromChunk = false)
	{
		throw new System.NotImplementedException();
	}

	public void RefreshAABB()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Clears the motion state, for an entity taken from a pool or spawned anew.
	/// </summary>
	public virtual void Reset()
	{
		velocity = Vector3.zero;
		pushVelocity = Vector3.zero;
		lastPosition = pos;
		nextPosition = pos;
		isGrounded = false;
		isInWater = false;
		isOnWater = false;
		isCollidedHorizontally = false;
		isCollidedVertically = false;
	}

	public void ResetSavedChunk()
	{
		throw new System.NotImplementedException();
	}

	public void UpdateSavedChunk()
	{
		throw new System.NotImplementedException();
	}
}
