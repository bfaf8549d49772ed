/*
 * Holds one status buff at a time (none, frozen, burning or sleep) plus a short red hurt flash,
 * and tints the entity's cloned materials to match. The owning EntityLiving creates it in
 * AwakeInternal, calls SetBuff and PlayAnimHurt from OnDamage, and calls Update every frame. The
 * level and elapsed time it exposes are saved and fed back through Reset(type, level, passedTime).
 * Buff durations, burning damage and the frozen speed factor come from BuffAttributes, indexed by
 * level.
 */
using UnityEngine;

public class EntityLivingBuffController
{
	private const float HURT_DURATION = 0.5f;
	private const float BURNING_DURATION = 8.0f;
	private const float FROZEN_DURATION = 8.0f;
	
	public Color normalColor = Color.white;
	public Color frozenColor;
	
	private bool isInHurt;
	private float lastHurtTime;
	
	private BuffType buffType;
	private Color buffColor;
	private int buffLevel;
	private float lastBuffChangeTime;
	
	private EntityLiving entity;
	private Material entityMaterial;
	private Material entityExtraMaterial;
	
	private Regulator burningRegulator;
	private GameObject burningFire;
	
	public EntityLivingBuffController(EntityLiving entity)
	{
		this.entity = entity;
		entityMaterial = entity.GetMaterial();
		entityExtraMaterial = entity.GetExtraMaterial();
		buffType = BuffType.None;
		// Paces burning damage at a 0.7-second interval.
		burningRegulator = new Regulator(0.7f);
	}
	
	public BuffType GetBuff()
	{
		return buffType;
	}
	
	public void PlayAnimHurt() {
		lastHurtTime = MonoInstance<TimeManager>.instance.time;
		isInHurt = true;
		entityMaterial.color = Color.red;
		if(entityExtraMaterial != null)
		{
			entityExtraMaterial.color = Color.red;
		}
	}
	
	public void Reset()
	{
		isInHurt = false;
		buffType = BuffType.None;
		buffColor = normalColor;
		buffLevel = 0;
	}
	
	/// <summary>
	/// Restores a saved buff. Subtracting passedTime from lastTime makes PassedTime return that
	/// same value right afterwards, so the buff resumes with its remaining duration.
	/// </summary>
	public void Reset(BuffType type, int level, float passedTime)
	{
		Reset();
		burningRegulator.Reset();
		SetBuff(type, level);
		lastBuffChangeTime = MonoInstance<TimeManager>.instance.lastTime - passedTime;
	}
	
	public void ResetAllEffect()
	{
		if(burningFire != null)
		{
			burningFire.SetActiveRecursively(false);
			burningFire = null;
		}
		entityMaterial.color = normalColor;
		if(entityExtraMaterial != null)
		{
			entityExtraMaterial.color = normalColor;
		}
	}
	
	/// <summary>
	/// Switching to burning from another state spawns the fire effect at firePos, or at the entity
	/// transform when firePos is unset, and restarts the damage interval. Burning again while
	/// already burning keeps both but restarts the duration. Any other type removes the fire.
	/// </summary>
	public void SetBuff(BuffType buffType, int buffLevel)
	{
		if(buffType == BuffType.Burning)
		{
			if(this.buffType != BuffType.Burning)
			{
				if(burningFire == null)
				{
					if(entity.firePos != null)
					{
						burningFire = MonoInstance<SimpleEffectPool>.instance.CreateSimple(entity.fireType, entity.firePos);
					}
					else
					{
						burningFire = MonoInstance<SimpleEffectPool>.instance.CreateSimple(entity.fireType, entity.transform);
					}
				}
				burningRegulator.Reset();
			}
		}
		else if(burningFire != null)
		{
			burningFire.SetActiveRecursively(false);
			burningFire = null;
		}
		
		this.buffType = buffType;
		lastBuffChangeTime = MonoInstance<TimeManager>.instance.time;
		if(buffType == BuffType.Frozen)
		{
			buffColor = frozenColor;
		}
		else
		{
			buffColor = normalColor;
		}
		entityMaterial.color = buffColor;
		if(entityExtraMaterial != null)
		{
			entityExtraMaterial.color = buffColor;
		}
		this.buffLevel = buffLevel;
	}
	
	/// <summary>
	/// The hurt flash eases from red back to the buff colour for HURT_DURATION, then snaps to it.
	/// Each timed buff ends after its level's duration, and burning also ends when the entity is in
	/// or on water.
	/// </summary>
	public void Update()
	{
		if(isInHurt)
		{
			Color color = entityMaterial.color;
			if(MonoInstance<TimeManager>.instance.time - lastHurtTime < HURT_DURATION)
			{
				color = Color.Lerp(color, buffColor, Time.deltaTime * 7.0f);
			}
			else
			{
				color = buffColor;
				isInHurt = false;
			}
			entityMaterial.color = color;
			if(entityExtraMaterial != null)
			{
				entityExtraMaterial.color = color;
			}
		}
		
		if(buffType == BuffType.Frozen)
		{
			if(MonoInstance<TimeManager>.instance.time - lastBuffChangeTime > BuffAttributes.frozenDuration[buffLevel])
			{
				SetBuff(BuffType.None, 0);
			}
		}
		else if(buffType == BuffType.Burning)
		{
			if(burningRegulator.IsReady(Time.deltaTime))
			{
				entity.OnDamage(DamageType.Burning, BuffAttributes.burningDamage[buffLevel]);
			}
			
			if(MonoInstance<TimeManager>.instance.time - lastBuffChangeTime > BuffAttributes.burningDuration[buffLevel]
				|| entity.isInWater || entity.isOnWater)
			{
				SetBuff(BuffType.None, 0);
			}
		}
		else if(buffType == BuffType.Sleep)
		{
			if(MonoInstance<TimeManager>.instance.time - lastBuffChangeTime > BuffAttributes.sleepDuration[buffLevel])
			{
				SetBuff(BuffType.None, 0);
			}
		}
	}
	
	public int BuffLevel
	{
		get
		{
			return buffLevel;
		}
	}
	
	public float PassedTime
	{
		get
		{
			return MonoInstance<TimeManager>.instance.lastTime - lastBuffChangeTime;
		}
	}
	
	/// <summary>
	/// Multiplier for horizontal velocity: the level's frozen value while frozen, otherwise 1.
	/// </summary>
	public float SpeedReduce
	{
		get
		{
			if(buffType == BuffType.Frozen)
			{
				return BuffAttributes.frozenSpeedReduce[buffLevel];
			}
			return 1.0f;
		}
	}
}
