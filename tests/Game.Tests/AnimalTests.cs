using UnityEngine;
using Xunit;

// Creatures in a loaded world: a hen runs its behaviour tree, a hit makes it flee, a kill recycles
// it; a hag at night closes in on the player and waits out its cool time in attack range.
public class AnimalTests : MenuTest
{
	World world;
	Vector3 feet;

	// Enters a world on the smallest map, clears a flat stone field around the player and gives
	// the creature pool a hen and a hag prefab.
	void Enter()
	{
		world = EnterWorld(1);
		feet = world.player.pos;
		int x0 = Mathf.FloorToInt(feet.x), y0 = Mathf.FloorToInt(feet.y), z0 = Mathf.FloorToInt(feet.z);
		for (int x = x0 - 20; x <= x0 + 20; x++)
		{
			for (int z = z0 - 20; z <= z0 + 20; z++)
			{
				for (int y = y0 - 1; y <= y0 + 4; y++)
				{
					world.map.SetBlockType(x, y, z, y == y0 - 1 ? BlockType.Stone : BlockType.Air);
				}
			}
		}
		feet = new Vector3(x0 + 0.5f, y0, z0 + 0.5f);
		world.player.pos = feet;
		GameObject[] prefabs = new GameObject[AnimalCreator.ANIMAL_COUNT];
		prefabs[(int)AnimalType.hen] = Creature<EntityHen>("Hen");
		prefabs[(int)AnimalType.hag] = Creature<EntityHag>("Hag");
		AnimalCreator.instance.prefabListFacade.prefabs = prefabs;
		Run("frames 5");
	}

	static GameObject Creature<T>(string name) where T : EntityLiving
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		prefab.AddComponent<Animation>();
		T entity = prefab.AddComponent<T>();
		entity.animationController = prefab.AddComponent<EntityLivingAnimationController>();
		entity.entityMaterial = new Material(Shader.Find("Diffuse"));
		entity.entityRenderers = new MeshRenderer[0];
		entity.Width = 0.6f;
		entity.Height = 1f;
		entity.moveSpeed = 2f;
		entity.rotateSpeed = 5f;
		entity.maxHealth = 4;
		entity.maxHatred = 6;
		entity.hatredDecreasePerSecond = 1;
		entity.cooltime = 100f;
		return prefab;
	}

	T Spawn<T>(AnimalType type, float dx) where T : EntityLiving
	{
		return (T)AnimalCreator.instance.Create(new AnimalCreateRequest(type, feet + new Vector3(dx, 0, 0), Quaternion.identity, 4, 0));
	}

	float Distance(Entity entity)
	{
		return Vector3.Distance(entity.pos, world.player.pos);
	}

	void AssertNoException()
	{
		Assert.DoesNotContain(log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	[Fact]
	public void AHenWandersThenFleesWhenHitAndIsRecycledWhenKilled()
	{
		Enter();
		EntityHen hen = Spawn<EntityHen>(AnimalType.hen, 3);
		Run("wait 5");
		AssertNoException();
		Assert.True(hen.gameObject.activeSelf);

		hen.pos = feet + new Vector3(3, 0, 0);
		hen.OnDamage(DamageType.Entity, 1);
		Run("frames 2");
		Assert.True(hen.animation.IsPlaying("hited"));
		Run("wait 3");
		Assert.True(Distance(hen) > 6, "fled to " + Distance(hen));
		Assert.Equal(3f, hen.GetHealth());

		Run("wait 2");
		hen.OnDamage(DamageType.Entity, 10);
		Run("frames 2");
		Assert.True(hen.animation.IsPlaying("die"));
		Run("wait 3");
		AssertNoException();
		Assert.False(hen.gameObject.activeSelf);
		Assert.Empty(AnimalCreator.instance.usingEntityTable[(int)AnimalType.hen]);
		Assert.NotNull(SimpleEffectPool.instance.transform.Find("Smoke"));
	}

	[Fact]
	public void AHagAtNightClosesInAndWaitsOutItsCoolTimeInRange()
	{
		Enter();
		TimeManager.instance.time = DayNightCycleController.instance.dayLength * 0.75f;
		EntityHag hag = Spawn<EntityHag>(AnimalType.hag, 14);
		hag.isDarkMonster = true;
		hag.bevInputData.lastAttackTime = TimeManager.instance.time;
		Run("wait 4");
		AssertNoException();
		float distance = Distance(hag);
		Assert.True(distance <= AnimalBehavior_MagicAttackTarget.ATTACK_RANGE && distance > 8, "at " + distance);
		Run("wait 2");
		Assert.Equal(distance, Distance(hag), 2);
		Assert.Equal(0f, hag.velocity.x);
	}
}
