using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An arrow or magic shot flying from sourcePos toward targetRot and hurting what it hits in
/// targetCollideLayer.
/// </summary>
public class EntityProjectile : Entity
{
	/// <summary>
	/// A shot that hits nothing is recycled after this many seconds.
	/// </summary>
	private const float LIFE_TIME = 5f;

	public ProjectileType projectileType;
	public float damage;
	public int buffLevel;
	public Quaternion targetRot;
	public Vector3 sourcePos;
	public CollideLayer targetCollideLayer;

	private float lifeTime;
	private bool isRecycled;

	/// <summary>
	/// Flies straight along targetRot at moveSpeed; the factory sets the fields first.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		isGravity = false;
		isRecycled = false;
		lifeTime = 0f;
		velocity = targetRot * Vector3.forward * moveSpeed;
		RefreshAABB();
	}

	public void OnPostRecycle()
	{
		velocity = Vector3.zero;
	}

	public override void Recycle(bool removeFromChunk = false)
	{
		if (!isRecycled)
		{
			isRecycled = true;
			MonoInstance<ProjectileFactory>.instance.AddRecycleRequest(this);
		}
	}

	/// <summary>
	/// Before this frame's move: the first entity in its path (not the shooter, who stands at
	/// sourcePos) is hurt; a block in the way or the end of its life ends the shot.
	/// </summary>
	protected override void UpdateInternal()
	{
		World world = MonoInstance<World>.instance;
		if (isRecycled || world == null || !world.isLoaded)
		{
			return;
		}
		lifeTime += Time.deltaTime;
		if (lifeTime > LIFE_TIME || isCollidedHorizontally || isCollidedVertically)
		{
			Recycle();
			return;
		}
		transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime * 10f);
		RefreshAABB();
		Vector3 move = velocity * Time.deltaTime;
		List<PhysicsHelper.CollideInfo> hits = PhysicsHelper.GetCollidingAABBs(this, aabb.AddCoord(move.x, move.y, move.z), true, false, targetCollideLayer);
		for (int i = 0; i < hits.Count; i++)
		{
			Entity entity = hits[i].entity;
			if (entity != null && !entity.aabb.IsVec3Inside(sourcePos + Vector3.up * 0.5f))
			{
				Hit(entity);
				Recycle();
				return;
			}
		}
	}

	private void Hit(Entity entity)
	{
		EntityPlayer player = entity as EntityPlayer;
		if (player != null)
		{
			player.OnDamage(DamageType.Entity, damage);
			MonoInstance<GameSceneController>.instance.uiGainMagic.PlayAnimScreenEffect(projectileType);
			return;
		}
		DamageType damageType = DamageType.Entity;
		if (projectileType == ProjectileType.Fireball || projectileType == ProjectileType.DragonFire)
		{
			damageType |= DamageType.Burning;
		}
		else if (projectileType == ProjectileType.IceLance || projectileType == ProjectileType.Snowball)
		{
			damageType |= DamageType.Frozen;
		}
		entity.OnDamage(damageType, damage, buffLevel);
	}
}
