/*
 * Pools the entities that stand for dropped items, keeping plane items and block items in separate
 * using and stored lists. Each create path takes a stored entity or instantiates a prefab,
 * rebuilds its mesh when the item id differs, sets amount, durability, position and velocity, then
 * resets and activates it. Recycle deactivates an entity and moves it back to its stored list.
 * Create and recycle requests can also be queued under a lock and are carried out later in Update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the arguments for one deferred create; checkAxis records whether centerAxis was supplied
/// and should shift the position.
/// </summary>
public class FallObjectCreateRequest
{
	public Vector3 position;
	public int itemID;
	public int amount;
	public int durability;
	public bool checkAxis;
	public Vector3i centerAxis;
	
	public FallObjectCreateRequest(Vector3 position, int itemID, int amount, int durability)
	{
		this.position = position;
		this.itemID = itemID;
		this.amount = amount;
		this.durability = durability;
		checkAxis = false;
	}
	
	public FallObjectCreateRequest(Vector3 position, int itemID, int amount, int durability, Vector3i centerAxis)
	{
		this.position = position;
		this.itemID = itemID;
		this.amount = amount;
		this.durability = durability;
		checkAxis = true;
		this.centerAxis = centerAxis;
	}
	
}

public class FallObjectController : MonoInstance<FallObjectController> {
	
	public GameObject prefabFallObjectBlock;
	public GameObject prefabFallObjectPlane;
	
	/// <summary>
	/// Its forward direction, flattened to the ground plane, is the throw direction in
	/// ThrowFallObjectPos unless a random direction is asked for.
	/// </summary>
	public Transform playerHandTr;
	
	/// <summary>
	/// An entity sits in a using list while active and in a stored list after Recycle; the two
	/// kinds use separate pools because they come from different prefabs and carry different
	/// meshes.
	/// </summary>
	public List<EntityFallObject> usingFallObjectBlocks = new List<EntityFallObject>();
	public List<EntityFallObject> storedFallObjectBlocks = new List<EntityFallObject>();
	public List<EntityFallObject> usingFallObjectPlanes = new List<EntityFallObject>();
	public List<EntityFallObject> storedFallObjectPlanes = new List<EntityFallObject>();
	
	/// <summary>
	/// Both queues are created in Awake, so AddCreateRequest and AddRecycleRequest need Awake to
	/// have run first.
	/// </summary>
	private Queue<FallObjectCreateRequest> createRequest;
	private Queue<EntityFallObject> recycleRequest;
	
	public void AddCreateRequest(FallObjectCreateRequest request)
	{
		lock(createRequest)
		{
			createRequest.Enqueue(request);
		}
	}
	
	public void AddRecycleRequest(EntityFallObject entity)
	{
		lock(recycleRequest)
		{
			recycleRequest.Enqueue(entity);
		}
	}
	
	void Awake()
	{
		base.Awake();
		createRequest = new Queue<FallObjectCreateRequest>();
		recycleRequest = new Queue<EntityFallObject>();
	}
	
	public EntityFallObject CreateFallObject(AABB aabbFrom, int id)
	{
		return CreateFallObject(aabbFrom, id, 1, -1);
	}
	
	public EntityFallObject CreateFallObject(AABB aabbFrom, int id, int amount)
	{
		return CreateFallObject(aabbFrom, id, amount, -1);
	}
	
	/// <summary>
	/// Drops an item out of a block's AABB: id 16 yields no entity and returns null, ids 288 and
	/// 285 drop as 286, and the entity is placed near the block center with an upward pop.
	/// </summary>
	public EntityFallObject CreateFallObject(AABB aabbFrom, int id, int amount, int durability)
	{
		Debug.Log("id111 ="+id+"  ");
		
		if (id == 16)
		{
			return null;
		}
		
		if (id == 288 ||
		    id == 285)
		{
			id = 286;
		}
		
		EntityFallObject _entityFallObject = PrepareObject(id, amount, durability);
		
		if (_entityFallObject != null)
		{
			RandomFallObjectPosAndThrow(aabbFrom, _entityFallObject);
			
			_entityFallObject.Reset();
			_entityFallObject.gameObject.SetActiveRecursively(true);
		}
		
		return _entityFallObject;
	}
	
	/// <summary>
	/// With needThrow the entity starts 1 unit above pos and is tossed along the hand direction;
	/// without it, it is placed exactly at pos.
	/// </summary>
	public EntityFallObject CreateFallObject(Vector3 pos, int id, int amount, int durability, bool needThrow)
	{	
		EntityFallObject _entityFallObject = PrepareObject(id, amount, durability);
		
		if (_entityFallObject != null)
		{
			if (needThrow)
			{
				ThrowFallObjectPos(pos, _entityFallObject);
			}
			else
			{
				_entityFallObject.pos = pos;
			}
			
			_entityFallObject.Reset();
			_entityFallObject.gameObject.SetActiveRecursively(true);
		}
		
		return _entityFallObject;
	}
	
	/// <summary>
	/// When checkAxis is set, pos moves by the difference between the given centerAxis and the
	/// world's current one on x and z only; e.g. given (10,0,4) and world (8,0,4), pos shifts by
	/// (2,0,0).
	/// </summary>
	public EntityFallObject CreateFallObject(Vector3 pos, int id, int amount, int durability, bool needThrow, bool checkAxis, Vector3i centerAxis)
	{
		if (checkAxis)
		{
			centerAxis -= MonoInstance<World>.instance.centerAxis;
			pos = new Vector3(pos.x + centerAxis.x, pos.y, pos.z + centerAxis.z);			
		}
		
		EntityFallObject _entityFallObject = PrepareObject(id, amount, durability);
		
		if (_entityFallObject != null)
		{
			if (needThrow)
			{
				ThrowFallObjectPos(pos, _entityFallObject);
			}
			else
			{
				_entityFallObject.pos = pos;
			}
			
			_entityFallObject.Reset();
			_entityFallObject.gameObject.SetActiveRecursively(true);
		}
		
		return _entityFallObject;
	}

	/// <summary>
	/// Reuses the first stored block entity or instantiates the prefab under this transform; the
	/// mesh is built for a new instance and rebuilt only when the reused entity held a different
	/// item id.
	/// </summary>
	private EntityFallObject CreateFallObjectBlock(int id)
	{
		EntityFallObject _entityFallObject = null;
		
		if (storedFallObjectBlocks.Count == 0)
		{
			GameObject _gameObject = Instantiate(prefabFallObjectBlock) as GameObject;
			_entityFallObject = _gameObject.GetComponent<EntityFallObject>();			
			_entityFallObject.itemID = id;
			
	        _gameObject.transform.parent = transform;
			
			GenBlockMesh(_entityFallObject, id);
		}
		else
		{
			_entityFallObject = storedFallObjectBlocks[0];
			
			storedFallObjectBlocks.RemoveAt(0);
			
			if (_entityFallObject.itemID != id)
			{
				_entityFallObject.itemID = id;
				GenBlockMesh(_entityFallObject, id);
			}
		}
		
		usingFallObjectBlocks.Add(_entityFallObject);	
		return _entityFallObject;
	}
	
	/// <summary>
	/// Same pooling as CreateFallObjectBlock, but builds a Normal plane mesh for the item id.
	/// </summary>
	private EntityFallObject CreateFallObjectPlane(int id)
	{
		EntityFallObject _entityFallObject = null;
		
		if (storedFallObjectPlanes.Count == 0)
		{
			GameObject _gameObject = Instantiate(prefabFallObjectPlane) as GameObject;
			_entityFallObject = _gameObject.GetComponent<EntityFallObject>();			
			_entityFallObject.itemID = id;
			
			MonoInstance<World>.instance.itemMeshGenerator.GenPlaneMesh(id, _entityFallObject.modelMeshFilter, ItemMeshGenerator.PlaneType.Normal);			
			
	        _gameObject.transform.parent = transform;
		}
		else
		{
			_entityFallObject = storedFallObjectPlanes[0];
			
			storedFallObjectPlanes.RemoveAt(0);
			
			if (_entityFallObject.itemID != id)
			{
				_entityFallObject.itemID = id;
				MonoInstance<World>.instance.itemMeshGenerator.GenPlaneMesh(id, _entityFallObject.modelMeshFilter,  ItemMeshGenerator.PlaneType.Normal);
			}
		}
		
		usingFallObjectPlanes.Add(_entityFallObject);	
		return _entityFallObject;
	}
	
	/// <summary>
	/// Like a thrown create, but the throw direction is random instead of following the hand.
	/// </summary>
	public EntityFallObject DropoutItem(Vector3 pos, int id, int amount, int durability)
	{
		EntityFallObject _entityFallObject = PrepareObject(id, amount, durability);
		
		if (_entityFallObject != null)
		{
			ThrowFallObjectPos(pos, _entityFallObject, true);			
			
			_entityFallObject.Reset();
			_entityFallObject.gameObject.SetActiveRecursively(true);
		}
		
		return _entityFallObject;
	}
	
	private void GenBlockMesh(EntityFallObject blockFallObject, int id)
	{
		// The id is cast through byte, so ids of 256 or more wrap; e.g. 300 becomes block type 44.
		MonoInstance<World>.instance.itemMeshGenerator.GenBlockMesh((BlockType)((byte)id), blockFallObject.modelMeshFilter);
	}
	
	/// <summary>
	/// Returns the position of the first active entity with this item id, blocks searched before
	/// planes, or Vector3.zero when none matches.
	/// </summary>
	public Vector3 GetTargetPosition(int itemID)
	{
		for (int i = 0; i < usingFallObjectBlocks.Count; ++i)
		{
			if (usingFallObjectBlocks[i].itemID == itemID)
			{
				return usingFallObjectBlocks[i].transform.position;
			}
		}
		
		for (int i = 0; i < usingFallObjectPlanes.Count; ++i)
		{
			if (usingFallObjectPlanes[i].itemID == itemID)
			{
				return usingFallObjectPlanes[i].transform.position;
			}
		}
		
		return Vector3.zero;
	}
	
	/// <summary>
	/// Returns null when amount is below 1. Ids with a non-negative itemUVIndex entry use the plane
	/// pool; all others use the block pool, and ids of 256 or more are also logged. Position and
	/// velocity are left to the caller.
	/// </summary>
	private EntityFallObject PrepareObject(int id, int amount, int durability)
	{
		EntityFallObject _entityFallObject = null;

		if (amount >= 1)
		{ 
			if (MonoInstance<ItemMaterialController>.instance.itemUVIndex[id] >= 0)	// plane item
			{
				_entityFallObject = CreateFallObjectPlane(id);
			}
			else if (id < 256)
			{
				_entityFallObject = CreateFallObjectBlock(id);
			}
			else
			{
				Debug.Log("Invalid item: " + id);
				_entityFallObject = CreateFallObjectBlock(id);
			}
			
			if (_entityFallObject != null)
			{
				_entityFallObject.entityPlayer = MonoInstance<World>.instance.player;
				
				_entityFallObject.amount = amount;
				_entityFallObject.durability = durability;
			}
		}
		
		return _entityFallObject;
	}
	
	/// <summary>
	/// Recycles run before creates, so entities freed this frame can be reused by this frame's
	/// create requests. Each queue stays locked while it is drained, so concurrent adds wait until
	/// it is empty.
	/// </summary>
	void Update()
	{
		lock (recycleRequest)
		{
			while (recycleRequest.Count > 0)
			{
				Recycle(recycleRequest.Dequeue());
			}
		}
		
		lock (createRequest)
		{
			while(createRequest.Count > 0)
			{
				FallObjectCreateRequest request = createRequest.Dequeue();
				// Queued requests are never thrown; the entity is placed exactly at the possibly
				// shifted position.
				CreateFallObject(request.position, request.itemID, request.amount, request.durability, false, request.checkAxis, request.centerAxis);
			}
		}
	}
	
	private void RandomFallObjectPosAndThrow(AABB aabbFrom, EntityFallObject fallObject)
	{
		// Floors the AABB position to its block cell and adds 0.5 per axis to reach the cell
		// center; e.g. (3.7, 2.2, -1.4) becomes (3.5, 2.5, -1.5).
		Vector3 _posFrom = MathHelper.FloorVector3(aabbFrom.getPos()) + new Vector3(0.5f, 0.5f, 0.5f);
		
		// generate the position of block entity which is located in the block center and the range is a circle.
		Vector2 _randomInCircle = UnityEngine.Random.insideUnitCircle * 0.3f;
		Vector3 _entityPos = _posFrom + new Vector3(_randomInCircle.x, 0, _randomInCircle.y);
		
		fallObject.pos = _entityPos;
		fallObject.velocity.y = 5.0f;		
	}
	
	/// <summary>
	/// Uses the same plane or block test as PrepareObject to find the pool the entity came from.
	/// Calling it twice for one entity adds it to the stored list twice, since the second Remove
	/// finds nothing.
	/// </summary>
	public void Recycle(EntityFallObject fallObject)
	{
		fallObject.gameObject.SetActiveRecursively(false);
		
		List<EntityFallObject> _storedList;
		List<EntityFallObject> _usingList;
		
		if (MonoInstance<ItemMaterialController>.instance.itemUVIndex[fallObject.itemID] >= 0)	// plane item
		{
			_storedList = storedFallObjectPlanes;
			_usingList = usingFallObjectPlanes;
		}
		else if (fallObject.itemID < 256)
		{
			_storedList = storedFallObjectBlocks;
			_usingList = usingFallObjectBlocks;			
		}
		else
		{
			Debug.Log("Invalid item: " + fallObject.itemID);
			_storedList = storedFallObjectBlocks;
			_usingList = usingFallObjectBlocks;
		}
		
		_storedList.Add(fallObject);
		_usingList.Remove(fallObject);
	}
	
	/// <summary>
	/// Deactivates every active entity of both kinds and moves it to its stored list, leaving both
	/// using lists empty.
	/// </summary>
	public void RecycleAllUnused()
	{
		for (int i = 0; i < usingFallObjectBlocks.Count; ++i)
		{
			usingFallObjectBlocks[i].gameObject.SetActiveRecursively(false);
			storedFallObjectBlocks.Add(usingFallObjectBlocks[i]);
		}
		
		usingFallObjectBlocks.Clear();
		
		for (int i = 0; i < usingFallObjectPlanes.Count; ++i)
		{
			usingFallObjectPlanes[i].gameObject.SetActiveRecursively(false);
			storedFallObjectPlanes.Add(usingFallObjectPlanes[i]);
		}
		
		usingFallObjectPlanes.Clear();
	}
	
	public void RethrowFallObject(EntityFallObject entity)
	{
		ThrowFallObjectPos(MonoInstance<World>.instance.player.pos, entity);
	}
	
	/// <summary>
	/// Starts the entity 1 unit above pos with vertical speed 4 and horizontal speed 3 times the
	/// direction. The random vector is not normalized, so random throws have horizontal speed
	/// between 0 and 3. A near-zero direction, such as a hand pointing straight up, falls back to
	/// (0.7, 0, 0.7).
	/// </summary>
	private void ThrowFallObjectPos(Vector3 pos, EntityFallObject fallObject, bool randomDirection = false)
	{
		fallObject.pos = pos + new Vector3(0.0f, 1.0f, 0.0f);
		
		Vector3 _direction = playerHandTr.forward.SetY(0.0f).normalized;
		if (randomDirection)
		{
			Vector2 randomDirectionVector2 = UnityEngine.Random.insideUnitCircle;
			_direction = new Vector3(randomDirectionVector2.x, 0.0f, randomDirectionVector2.y);
		}
		if (MathHelper.Approximately(_direction, Vector3.zero))
		{
			_direction = new Vector3(0.7f, 0.0f, 0.7f);
		}
		
		fallObject.velocity.x = _direction.x * 3;
		fallObject.velocity.y = 4f;
		fallObject.velocity.z = _direction.z * 3;	
	}
}
