using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Pools animals per AnimalType. Both request queues are locked on enqueue and on drain, and only
/// Update turns requests into creates or recycles.
/// </summary>
public class AnimalCreator : MonoInstance<AnimalCreator> {
	public const int 	ANIMAL_COUNT = 19;
	public const float distanceXZToRecycle = 128f;
	
	public					PrefabListFacade					prefabListFacade;
	/// <summary>
	/// One cap per AnimalType index, so the length must equal ANIMAL_COUNT.
	/// IncreaseMaxCountByMapSize scales these values in place.
	/// </summary>
	public					int[] 								maxCountList = new int[]{ 7, 2, 2, 1, 7, 2, 7, 1, 5, 7, 1, 1, 1, 1, 4, 4, 7, 7, 1 };
    
    private                 int                                 maxAnimalCount = 2;

	private					Queue<AnimalCreateRequest>			createRequest;
	private 				Queue<EntityLiving>					recycleRequest;
	
	private					System.Random 						animalRG;
	
	public					Vector2								createRange				=		new Vector2(16, 32);

	/// <summary>
	/// Indexed by (int)AnimalType, so ANIMAL_COUNT must cover every type value.
	/// </summary>
	private					List<EntityLiving>[] 				storedEntityTable		=		new List<EntityLiving>[ ANIMAL_COUNT ];
	private					List<EntityLiving>[] 				_usingEntityTable		=		new List<EntityLiving>[ ANIMAL_COUNT ];

	
	public					List<EntityLiving>[] usingEntityTable
	{
		get{ return _usingEntityTable; }
	}
	
	public void AddCreateRequest(AnimalCreateRequest request)
    {
        lock (createRequest)
        {
            createRequest.Enqueue(request);
        }
    }
	
	public void AddRecycleRequest(EntityLiving entity)
    {
        lock (recycleRequest)
        {
            recycleRequest.Enqueue(entity);
        }
    }

	void Awake()
	{
		base.Awake ();
		for(int i = 0; i < _usingEntityTable.Length; i++)
		{
			_usingEntityTable[i] = new List<EntityLiving>();
			storedEntityTable[i] = new List<EntityLiving>();
		}

		createRequest	= new Queue<AnimalCreateRequest>();
		recycleRequest	= new Queue<EntityLiving>();

		animalRG		= new System.Random(DateTime.Now.Millisecond );
	}



	/// <summary>
	/// Reuses the first pooled entity of the type, or else instantiates the prefab at the same
	/// index. The prefab list order must therefore match AnimalType.
	/// </summary>
	public EntityLiving Create(AnimalCreateRequest request)
	{
		
		int index 				= (int)request.animalType;
        EntityLiving entity		= null;
		List<EntityLiving>		entities = _usingEntityTable[index];
		List<EntityLiving>		storedEntities = storedEntityTable[index];
		if (storedEntities.Count == 0)
        {
			GameObject animal				=	prefabListFacade.Instantiate(index);
			animal.transform.parent			=	transform;
            entity							=	animal.GetComponent<EntityLiving>();
			entity.animalType				=	request.animalType;
        }
        else
        {			
			entity							=	storedEntities[0];
			storedEntities.RemoveAt(0);
        }
		
		// check position according to axis
		if( request.checkAxis == true )
		{				
			// This changes request.centerAxis itself. For example, a stored axis (64,0,32) with a
			// world axis (0,0,0) moves the position by +64 in x and +32 in z.
			request.centerAxis				-=	World.instance.centerAxis;
			
			// only care x and z-axis cause y-axis are always zero.
			request.position				=	new Vector3( request.position.x + request.centerAxis.x, request.position.y,
															 request.position.z + request.centerAxis.z );
		}
        
		entity.pos							=	request.position;
		entity.transform.rotation			=	request.rotation;
        
		// Health, tick, buff and taming are set after Reset, so whatever Reset restores does not
		// override them.
		entity.Reset();
		
		entity.SetHealth(request.health);
		entity.lastTimeTick = request.lastTimeTick;
		
		if(request.buffType != BuffType.None)
			entity.buffController.Reset(request.buffType, request.buffLevel, request.buffPassedTime);
		
		if(request.setTamingFlag)
			entity.SetTamingState(request.favorability, request.probability);
		
        entity.gameObject.SetActiveRecursively(true);
        entities.Add(entity);
		
		return entity;
	}
    
    public int GetCurrentAnimalCount()
    {
        // Pending create requests count as live animals, so caps include spawns not yet built.
        int count = createRequest.Count;
        for (int i = 0; i < _usingEntityTable.Length; i++)
        {
            count += _usingEntityTable[i].Count;
        }
        return count;
    }
	
	public int GetCurrentCount(AnimalType type)
	{
		// Adds pending requests of every type, so a backlog of other animals also lowers this
		// type's room.
		return _usingEntityTable[(int)type].Count + createRequest.Count;
	}
	
    public int GetMaxAnimalCount()
    {
        return maxAnimalCount;
    }
    
	/// <summary>
	/// In a boss stage the cap is divided with integer division by 1, 2 or 3. For example, 7 scaled
	/// ×4 at level 2 is 28, and 28 / 3 gives 9.
	/// </summary>
	public int GetMaxCount(AnimalType type)
	{
        int mapSizeFactor   				=	1;
        if (GlobalData.mapSizeLevel == 1)
            mapSizeFactor                   =   2;
        else if (GlobalData.mapSizeLevel == 2)
            mapSizeFactor                   =   3;
        
		if (World.instance.isInBossStage)
			return maxCountList[(int) type] / mapSizeFactor;
		else
			return maxCountList[(int) type];
	}
	
	public EntityLiving GetTargetEntity(int entityID)
	{
		// Returns the first active animal of the same type as the template entityID, not the
		// entity with that ID. Returns null when none is active.
		EntityLiving 	entity 		= 	MonoInstance<EntityFactory>.instance.GetEntityByID(entityID) as EntityLiving;
		int 			type 		=	(int)entity.animalType;
		if( _usingEntityTable[type].Count > 0)
			return _usingEntityTable[type][0];
		else
			return null;
	}
    
    /// <summary>
    /// Level 1 scales by ×2 and level 2 by ×4. This happens in place, so each call compounds on the
    /// previous one.
    /// </summary>
    public void IncreaseMaxCountByMapSize(int mapSizeLevel)
    {
        int             factor      =   0;
        switch (mapSizeLevel)
        {
            case 1:
                factor              =   2;
                break;
            case 2:
                factor              =   4;
                break;
            default:
                factor              =   1;
                break;
        }
        
		for (int i = 0; i < maxCountList.Length; i++)
		{
			maxCountList[i] 		*=  factor;
		}
        maxAnimalCount              *=  factor;
    }

	/// <summary>
	/// Deactivates the entity and clears its buffs before moving it to the stored pool that Create
	/// takes from.
	/// </summary>
	public void Recycle(EntityLiving entity)
    {
        int index = (int)entity.animalType;
        List<EntityLiving> entities = _usingEntityTable[index];
        List<EntityLiving> storedEntities = storedEntityTable[index];
        // A creature asked back twice in one frame (far away and in daylight) is pooled once.
        if (!entities.Contains(entity)) return;

        entity.gameObject.SetActiveRecursively(false);
		
		entity.buffController.ResetAllEffect();
        
        entities.Remove(entity);                
        storedEntities.Add(entity);
    }
    
    /// <summary>
    /// Ridden animals stay active and in use. All others are deactivated and pooled, without the
    /// buff reset that Recycle does.
    /// </summary>
    public void RecycleAllUnused()
    {
        for (int i = 0; i < ANIMAL_COUNT; i++)
        {
			bool    isUsing         = false;
			
			for (int j = 0; j < _usingEntityTable[i].Count; j++)
			{
				if (_usingEntityTable[i][j].isRiding == false)
				{
					_usingEntityTable[i][j].gameObject.SetActiveRecursively(false);
            		storedEntityTable[i].Add(_usingEntityTable[i][j]);
				}
				else
				{
					isUsing     = true;
				}
			}
			// When nothing is ridden the list is cleared at once. Otherwise removals go through a
			// separate list, since removing inside the index loop would skip entries.
			if (isUsing == false)
			{
			    _usingEntityTable[i].Clear();
			}
			else
			{
			    List<EntityLiving>      removeList  = new List<EntityLiving>();
			    for (int j = 0; j < _usingEntityTable[i].Count; j++)
			    {
			        if (_usingEntityTable[i][j].isRiding == false)
			        {
			            removeList.Add(_usingEntityTable[i][j]);
			        }
			    }
			    for (int j = 0; j < removeList.Count; j++)
			    {
			        _usingEntityTable[i].Remove(removeList[j]);
			    }
			}
        }
    }
    
    /// <summary>
    /// For each animal entry of the biome, a group spawns when the type is under its cap and the
    /// roll passes. For example, probabilityPermillage 50 gives a 5% chance.
    /// </summary>
    public void SpawnAnimalsOnChunkLoaded(Map map, System.Random random, Biome biome, int worldX, int worldZ)
    {
        List<EntityGroupEntry>             list        =   biome.GetSpawnListByType(EntityLivingType.Animal);
        for (int i = 0; i < list.Count; i++)
        {
            EntityLiving    entity      =   MonoInstance<EntityFactory>.instance.GetEntityByID(list[i].entityID) as EntityLiving;
            if (GetCurrentCount(entity.animalType) < GetMaxCount(entity.animalType) && random.Next(1000) < list[i].probabilityPermillage)
            {
                // The group centre lies 8 to 23 blocks from worldX/worldZ, and each member is
                // offset by -3 to +3 from it.
                int     startX  =   worldX + random.Next(16) + 8;
                int     startZ  =   worldZ + random.Next(16) + 8;
                // Group size is inclusive of maxGroupCount because the upper bound of Random.Next
                // is exclusive.
                for (int j = random.Next(list[i].minGroupCount, list[i].maxGroupCount + 1), k = 0; k < j; k++)
                {
                    int     x       =   startX + random.Next(4) - random.Next(4);
                    int     z       =   startZ + random.Next(4) - random.Next(4);
                    int     y       =   map.GetHeight(x, z) + 1;
                    bool    noSuitablePosition     =   false;
                    // Climbs from one above the surface height to the first block that is neither
                    // liquid nor colliding. It gives up at y 128 or on a null block.
                    while( true )
                    {
                        if( y == 128 ) 
                        {
                            noSuitablePosition     =   true;
                            break;
                        }
                        Block   block   =      map.GetBlock(x, y, z);
                        if( block == null)
                        {
                            noSuitablePosition     =   true;
                            break;
                        }
                            
                        if(block.IsLiquid22() == false && block.IsCollideWithEntity() == false)
                            break;
                        else
                            y++;
                    }
                    // Found a suitable position which equal the height of surface.
                    if(y != 128 && noSuitablePosition == false)
                    {
						// Converts map coordinates into positions relative to the world's
						// centerAxis.
						x		-=	World.instance.centerAxis.x;
						z		-=	World.instance.centerAxis.z;
						
                        // Adds a random fraction from 0.00 to 0.99 inside the block.
                        Vector3                     pos     =   new Vector3(x + random.Next(100) / 100.0f, y, z+ random.Next(100) / 100.0f);
                        
						// Use entity' origin position to create.
						AddCreateRequest(new AnimalCreateRequest(entity.animalType, pos, Quaternion.identity, entity.maxHealth, entity.lastTimeTick));
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Created at once rather than queued. The as-cast gives null unless the pooled object is an
    /// EntityBoss.
    /// </summary>
    public EntityBoss SpawnBoss(int entityID, Vector3 position, List<DropoutUnion> dropoutItems, float healthRadio, float damageRadio, float defenseRadio)
    {        
        EntityLiving        entity      =   MonoInstance<EntityFactory>.instance.GetEntityByID(entityID) as EntityLiving;
		EntityBoss			boss		=	Create(new AnimalCreateRequest(entity.animalType, position, Quaternion.identity, entity.maxHealth, entity.lastTimeTick)) as EntityBoss; 
        
        boss.dropoutItems               =   dropoutItems;
        
        boss.ResetByRadio(healthRadio, damageRadio, defenseRadio);
        return boss;
    }

	public void SpawnRandomAnimalsOnChunkLoaded(Chunk chunk)
	{
		if (World.instance.isLoaded == false) return;
		// Only 1 in 10 loaded chunks try to spawn.
		if (animalRG.Next(10) != 0) return;
		chunk.SpawnAnimal();
	}

    /// <summary>
    /// Recycles are drained first, so entities freed this frame can be reused by creates in the
    /// same frame.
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
		
		lock(createRequest)
		{
			while(createRequest.Count > 0)
			{
				AnimalCreateRequest request = createRequest.Dequeue();
				Create(request);
			}
		}
    }
    
    /// <summary>
    /// Counts only active entities, unlike GetCurrentAnimalCount, which also counts pending
    /// requests.
    /// </summary>
    public int TotalCreatedEntity
    {
        get 
        { 
            int count = 0;
            for (int i = 0; i < _usingEntityTable.Length; i++)
                count += _usingEntityTable[i].Count;
            
            return count;
        }
    }
}
