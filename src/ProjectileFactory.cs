/*
 * Pools projectile GameObjects per ProjectileType, using the enum value as the index into the
 * prefabs and into two lists per type. storedOjs holds inactive instances ready for reuse, and
 * usingOjs holds active ones. Create reuses a stored instance or instantiates the prefab, then
 * places, configures and activates it; Recycle reverses this. AddCreateRequest and
 * AddRecycleRequest only enqueue under a Monitor lock, so they can be called off the main thread,
 * and Update drains both queues. Awake creates the lists and queues, so it must run before any
 * request.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

public class ProjectileFactory: MonoInstance<ProjectileFactory>
{
    /// <summary>
    /// Every ProjectileType value cast to int must be below this count.
    /// </summary>
    private const int PROJECTILE_TYPE_COUNT = 9;

    public GameObject[]                             projectilePrefabs;

    private Queue<ProjectileCreateRequest>          createRequest;
    private List<GameObject>[]                      storedOjs = new List<GameObject>[PROJECTILE_TYPE_COUNT];
    private List<GameObject>[]                      usingOjs = new List<GameObject>[PROJECTILE_TYPE_COUNT];
    

    private Queue<EntityProjectile>                 recycleRequest;

    public void AddCreateRequest(ProjectileCreateRequest request)
    {
        Monitor.Enter(createRequest);
        try
        {
            createRequest.Enqueue(request);
        }
        finally
        {
            Monitor.Exit(createRequest);
        }
    }

    public void AddRecycleRequest(EntityProjectile entity)
    {
        Monitor.Enter(recycleRequest);
        try
        {
            recycleRequest.Enqueue(entity);
        }
        finally
        {
            Monitor.Exit(recycleRequest);
        }
    }

    void Awake()
    {
        base.Awake();
        for (int i = 0; i < PROJECTILE_TYPE_COUNT; ++i)
        {
            usingOjs[i] = new List<GameObject>();
            storedOjs[i] = new List<GameObject>();
        }
        createRequest = new Queue<ProjectileCreateRequest>();
        recycleRequest = new Queue<EntityProjectile>();
    }

    public GameObject Create(ProjectileType type, Vector3 pos, Quaternion rot, Quaternion targetRot,
                             float speed, float damage, Entity.CollideLayer collideLayer, Vector3 sourcePos,
                             int buffLevel=0)
    {
        GameObject result = null;
        int typeIndex = (int)type;
        GameObject prefab = projectilePrefabs[typeIndex];
        // The first stored instance is reused; only an empty pool leads to a new Instantiate.
        if (storedOjs[typeIndex].Count == 0)
        {
            result = Object.Instantiate(prefab) as GameObject;
        }
        else
        {
            result = storedOjs[typeIndex][0];
            storedOjs[typeIndex].RemoveAt(0);
        }
        result.transform.position = pos;
        result.transform.rotation = rot;
        // Every projectile handed out is parented under the factory's transform.
        result.transform.parent = transform;
        EntityProjectile entity = result.GetComponent<EntityProjectile>();
        entity.damage = damage;
        entity.moveSpeed = speed;
        entity.targetRot = targetRot;
        entity.buffLevel = buffLevel;
        entity.targetCollideLayer = collideLayer;
        entity.sourcePos = sourcePos;
        // Reset runs after every field is set, and activation comes last.
        entity.Reset();
        result.SetActiveRecursively(true);
        usingOjs[typeIndex].Add(result);       
        return result;
    }

    public GameObject Create(ProjectileType type, Vector3 pos, Quaternion rot, Quaternion targetRot,
                             float speed, float damage, Entity.CollideLayer collideLayer, Vector3 sourcePos, 
                             bool checkAxis, Vector3i centerAxis,
                             int buffLevel = 0)
    {
        if (checkAxis)
        {
            // Only x and z shift. For example, a request axis of (32, 0, 16) with a world axis of
            // (16, 0, 16) gives a delta of (16, 0, 0), which moves pos and sourcePos 16 along x.
            centerAxis -= World.instance.centerAxis;
            pos = new Vector3(pos.x + centerAxis.x, pos.y, pos.z + centerAxis.z);
            sourcePos = new Vector3(sourcePos.x + centerAxis.x, sourcePos.y, sourcePos.z + centerAxis.z);
        }
        return Create(type, pos, rot, targetRot, speed, damage, collideLayer, sourcePos, buffLevel);
    }

    public void Recycle(EntityProjectile projectile)
    {
        int typeIndex = (int)projectile.projectileType;
        // Moves the object back to the stored pool and deactivates it, then calls the projectile's
        // post-recycle callback.
        usingOjs[typeIndex].Remove(projectile.gameObject);
        storedOjs[typeIndex].Add(projectile.gameObject);
        projectile.gameObject.SetActiveRecursively(false);

        projectile.OnPostRecycle();
    }

    public void RecycleAllUnused()
    {
        // Returns every in-use projectile of every type to the stored pool and deactivates it,
        // without calling OnPostRecycle.
        for (int i = 0; i < usingOjs.Length; ++i)
        {
            for (int ii = 0; ii < usingOjs[i].Count; ++ii)
            {
                usingOjs[i][ii].SetActiveRecursively(false);
                storedOjs[i].Add(usingOjs[i][ii]);
            }
            usingOjs[i].Clear();
        }
    }

    void Update()
    {
        // Recycles are drained before creates, so freed instances can be reused by requests in the
        // same frame. Each lock is held for the whole drain, so producers wait meanwhile.
        Monitor.Enter(recycleRequest);
        try
        {
            while (recycleRequest.Count > 0)
            {
                this.Recycle(recycleRequest.Dequeue());
            }
        }
        finally
        {
            Monitor.Exit(recycleRequest);
        }

        Monitor.Enter(createRequest);
        try
        {
            while (createRequest.Count > 0)
            {
                ProjectileCreateRequest request = createRequest.Dequeue();
                // A queued request carries one rotation, which is used both as the spawn rotation
                // and as targetRot.
                this.Create(request.type, request.position, request.rotation, request.rotation, 
                            request.speed, request.damage, request.targetCollideLayer, request.sourcePos, 
                            request.checkAxis, request.centerAxis,
                            request.buffLevel);
            }
        }
        finally
        {
            Monitor.Exit(createRequest);
        }
    }
}
