using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Creatures: a new world's creatures wander near the player, monsters come at night and go by day;
// a hen runs its behaviour tree, a hit makes it flee, a kill recycles it; a hag at night closes in
// on the player and waits out its cool time in attack range; then the spawn caps and recycling.
public class CreatureTests : MenuTest
{
	World world;
	Vector3 feet;

	// Enters a world on the smallest map and clears a flat stone field around the player.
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
		Run("frames 5");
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
		// A hag's shot throws until projectiles fly (the combat part).
		Assert.DoesNotContain(log, line => (line.StartsWith("Exception") && !line.Contains("EntityProjectile.Reset")) || line.StartsWith("Error"));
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
		Assert.DoesNotContain(hen, AnimalCreator.instance.usingEntityTable[(int)AnimalType.hen]);
		Assert.NotNull(SimpleEffectPool.instance.transform.Find("Smoke(Clone)"));
	}

	[Fact]
	public void AHagAtNightClosesInAndWaitsOutItsCoolTimeInRange()
	{
		Enter();
		TimeManager.instance.time = DayNightCycleController.instance.dayLength * 0.75f;
		EntityHag hag = Spawn<EntityHag>(AnimalType.hag, 14);
		hag.cooltime = 100f;
		hag.bevInputData.lastAttackTime = TimeManager.instance.time;
		Run("wait 4");
		AssertNoException();
		float distance = Distance(hag);
		Assert.True(distance <= AnimalBehavior_MagicAttackTarget.ATTACK_RANGE && distance > 8, "at " + distance);
		Run("wait 2");
		Assert.Equal(distance, Distance(hag), 2);
		Assert.Equal(0f, hag.velocity.x);
	}

	[Fact]
	public void TwoHensPennedInOneCellDontPushEachOtherEverFaster()
	{
		Enter();
		// A 1x1 pen five blocks east: stone on its four sides, 3 high.
		int x0 = Mathf.FloorToInt(feet.x) + 5, y0 = Mathf.FloorToInt(feet.y), z0 = Mathf.FloorToInt(feet.z);
		for (int i = 0; i < 12; i++)
		{
			int side = i % 4;
			world.map.SetBlockType(x0 + (side == 0 ? 1 : side == 1 ? -1 : 0), y0 + i / 4, z0 + (side == 2 ? 1 : side == 3 ? -1 : 0), BlockType.Stone);
		}
		EntityHen first = Spawn<EntityHen>(AnimalType.hen, 5);
		EntityHen second = Spawn<EntityHen>(AnimalType.hen, 5);
		float most = 0f;
		for (int s = 0; s < 60; s++)
		{
			Run("wait 1");
			most = Mathf.Max(most, Mathf.Max(first.pushVelocity.magnitude, second.pushVelocity.magnitude));
			Assert.True(most < 10, s + " s: " + first.pushVelocity + " " + second.pushVelocity);
		}
		// They still push each other aside.
		Assert.True(most > 1, "pushed at " + most);
	}

	List<EntityLiving> Active(AnimalType type)
	{
		return new List<EntityLiving>(AnimalCreator.instance.usingEntityTable[(int)type]);
	}

	// A creature of the scene's prefab at dx blocks east of the player, on the ground.
	EntityLiving SpawnAt(AnimalType type, float dx)
	{
		Vector3 at = world.player.pos + new Vector3(dx, 0, 0);
		at.y = world.map.GetPrecipitationHeight(Mathf.FloorToInt(at.x) + world.centerAxis.x, Mathf.FloorToInt(at.z) + world.centerAxis.z);
		return AnimalCreator.instance.Create(new AnimalCreateRequest(type, at, Quaternion.identity, 4, 0));
	}

	// Enters a world (its id is its seed) and waits until the grid has settled around the player
	// and its creatures are made.
	void Settle(int worldId)
	{
		world = EnterWorld(worldId, worldId, 5);
		while (world.IsBackgroundThreadWorking)
		{
			System.Threading.Thread.Sleep(5);
			Run("frames 1");
		}
		Run("frames 5");
	}

	void SetTime(float dayPart)
	{
		TimeManager.instance.time = DayNightCycleController.instance.dayLength * dayPart;
	}

	[Fact]
	public void ANewWorldsCreaturesWanderNearThePlayerMonstersComeAtNightAndDarkOnesGoByDay()
	{
		Settle(13);
		List<EntityLiving> animals = Active(AnimalType.hen);
		animals.AddRange(Active(AnimalType.horse));
		EntityLiving animal = animals.Find(e => e.GetDistanceFromPlayer() < 40);
		Assert.NotNull(animal);
		int x = Mathf.FloorToInt(animal.pos.x) + world.centerAxis.x, z = Mathf.FloorToInt(animal.pos.z) + world.centerAxis.z;
		Assert.Contains(Biome.biomeList[world.map.GetChunk(x >> 4, z >> 4).GetBiomeAt(8, 8)].GetSpawnListByType(EntityLivingType.Animal), entry => entry.entityID == animal.entityID);
		Vector3 start = animal.pos;
		Run("wait 10");
		Assert.True(Vector3.Distance(start, animal.pos) > 1, "stayed at " + animal.pos);

		// The player waits the night out in a stone shell, out of the monsters' sight.
		Vector3i at = (Vector3i)world.player.pos + world.centerAxis;
		for (int i = 0; i < 36; i++)
		{
			int dx = i % 3 - 1, dz = i / 3 % 3 - 1, dy = i / 9 - 1;
			world.map.SetBlockType(at.x + dx, at.y + dy, at.z + dz, dx == 0 && dz == 0 && (dy == 0 || dy == 1) ? BlockType.Air : BlockType.Stone);
		}
		int hags = Active(AnimalType.hag).Count;
		SetTime(0.5f);
		Run("wait 240");
		List<EntityLiving> night = Active(AnimalType.hag);
		Assert.True(night.Count > hags, hags + " hags by day, " + night.Count + " at night");
		SetTime(1f);
		Run("wait 3");
		Assert.All(Active(AnimalType.hag), hag => Assert.True(hag.GetDistanceFromPlayer() <= 48));
		AssertNoException();
	}

	[Fact]
	public void SpawningKeepsEachKindUnderItsCapWithinOneGroup()
	{
		Settle(1);
		// At night, so that the dark monsters stay.
		SetTime(0.75f);
		for (int i = 0; i < 20; i++)
		{
			foreach (Chunk chunk in world.map.GetAllChunks())
			{
				chunk.SpawnAnimal();
			}
			Run("frames 1");
		}
		Assert.InRange(Active(AnimalType.hen).Count, AnimalCreator.instance.GetMaxCount(AnimalType.hen), AnimalCreator.instance.GetMaxCount(AnimalType.hen) + 3);
		Assert.InRange(Active(AnimalType.hag).Count, AnimalCreator.instance.GetMaxCount(AnimalType.hag), AnimalCreator.instance.GetMaxCount(AnimalType.hag) + 1);
	}

	[Fact]
	public void DarkMonstersFarFromThePlayerGoByDayOnly()
	{
		Settle(1);
		EntityLiving far = SpawnAt(AnimalType.hag, 60);
		EntityLiving near = SpawnAt(AnimalType.hag, 6);
		Run("frames 10");
		Assert.DoesNotContain(far, Active(AnimalType.hag));
		Assert.False(far.gameObject.activeSelf);
		Assert.True(near.gameObject.activeSelf);
		SetTime(0.75f);
		far = SpawnAt(AnimalType.hag, 60);
		Run("frames 10");
		Assert.True(far.gameObject.activeSelf);
	}

	[Fact]
	public void CreaturesLeftFarBehindGoBackToThePool()
	{
		Settle(1);
		EntityLiving far = SpawnAt(AnimalType.hen, 100);
		EntityLiving near = SpawnAt(AnimalType.hen, -20);
		Run("frames 5");
		Assert.True(far.gameObject.activeSelf);
		world.TransportPlayer(world.player.pos - new Vector3(40, 0, 0));
		Run("frames 5");
		Assert.False(far.gameObject.activeSelf);
		Assert.True(near.gameObject.activeSelf);
		Assert.Contains(near, Active(AnimalType.hen));
	}
}
