using UnityEngine;

// The creatures, projectiles and effects of the game scene: a creature prefab for each AnimalType
// the code names (also the templates EntityFactory finds by id), a projectile prefab for each
// ProjectileType and an effect for each SimpleEffectType.
public static partial class Scenes
{
	static void Creatures(GameObject managers)
	{
		GameObject[] prefabs = new GameObject[AnimalCreator.ANIMAL_COUNT];
		Creature<EntityHen>(prefabs, AnimalType.hen, 0.4f, 0.7f, 4);
		Creature<EntityHorse>(prefabs, AnimalType.horse, 1f, 1.6f, 10).isRidable = true;
		Monster(Creature<EntityHag>(prefabs, AnimalType.hag, 0.6f, 1.8f, 8)).isDarkMonster = true;
		Monster(Creature<EntityHag>(prefabs, AnimalType.snowman, 0.8f, 1.6f, 8));
		Monster(Creature<EntityBoss>(prefabs, AnimalType.dragon, 3f, 3f, 100));
		AnimalCreator animals = managers.AddComponent<AnimalCreator>();
		animals.prefabListFacade = new PrefabListFacade();
		animals.prefabListFacade.prefabs = prefabs;
		System.Collections.Generic.List<Entity> entities = new System.Collections.Generic.List<Entity>();
		foreach (GameObject prefab in prefabs)
		{
			if (prefab != null)
			{
				entities.Add(prefab.GetComponent<EntityLiving>());
			}
		}
		managers.AddComponent<EntityFactory>().entityPrefabs = entities.ToArray();

		ProjectileFactory projectiles = managers.AddComponent<ProjectileFactory>();
		projectiles.projectilePrefabs = new GameObject[System.Enum.GetValues(typeof(ProjectileType)).Length];
		for (int i = 0; i < projectiles.projectilePrefabs.Length; i++)
		{
			projectiles.projectilePrefabs[i] = Prefab<EntityProjectile>(((ProjectileType)i).ToString());
			EntityProjectile projectile = projectiles.projectilePrefabs[i].GetComponent<EntityProjectile>();
			projectile.projectileType = (ProjectileType)i;
			projectile.Width = 0.3f;
			projectile.Height = 0.3f;
		}

		SimpleEffectPool effects = managers.AddComponent<SimpleEffectPool>();
		effects.effectPrefabs = new GameObject[System.Enum.GetValues(typeof(SimpleEffectType)).Length];
		for (int i = 0; i < effects.effectPrefabs.Length; i++)
		{
			effects.effectPrefabs[i] = Prefab<ParticleSystem>(((SimpleEffectType)i).ToString());
		}
	}

	// A creature with its clips, its model and the values of its kind; its ids are the type's index.
	static T Creature<T>(GameObject[] prefabs, AnimalType type, float width, float height, int health) where T : EntityLiving
	{
		GameObject prefab = EngineHost.CreatePrefab(type.ToString());
		prefab.AddComponent<Animation>();
		T entity = prefab.AddComponent<T>();
		entity.animationController = prefab.AddComponent<EntityLivingAnimationController>();
		MeshRenderer model = Child<MeshRenderer>(prefab, "model", true);
		entity.entityRenderers = new MeshRenderer[] { model };
		entity.entityMaterial = new Material(Shader.Find("Diffuse"));
		entity.animalType = type;
		entity.entityID = (int)type;
		entity.livingID = (int)type;
		entity.Width = width;
		entity.Height = height;
		entity.maxHealth = health;
		entity.moveSpeed = 2f;
		entity.rotateSpeed = 5f;
		entity.maxHatred = 6;
		entity.hatredDecreasePerSecond = 1;
		entity.exp = health;
		entity.fireType = SimpleEffectType.Fire;
		entity.frozenColor = new Color(0.5f, 0.7f, 1f);
		prefabs[(int)type] = prefab;
		return entity;
	}

	// A creature that attacks: its damage, its attack and the pause after it.
	static EntityLiving Monster(EntityLiving entity)
	{
		entity.damage = 2f;
		entity.defense = 5f;
		entity.attackDuration = 1f;
		entity.hitTime = 0.5f;
		entity.cooltime = 3f;
		return entity;
	}
}
