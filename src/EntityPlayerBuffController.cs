using UnityEngine;

/// <summary>
/// Gain buffs on the player (heal over time, extra defence) with their strength and duration.
/// </summary>
public class EntityPlayerBuffController
{
	private EntityPlayer player;
	private GainType gainType;
	private float addition;
	private float endTime;

	public EntityPlayerBuffController(EntityPlayer player)
	{
		this.player = player;
	}

	/// <summary>
	/// Heal: addition health a second; Defence: damage taken is cut by addition (a fraction).
	/// A new gain replaces the old one.
	/// </summary>
	public void SetBuff(GainType type, float addition, float duration)
	{
		this.gainType = type;
		this.addition = addition;
		this.endTime = Time.time + duration;
	}

	public void Update()
	{
		if (gainType == GainType.None)
		{
			return;
		}
		if (Time.time >= endTime)
		{
			gainType = GainType.None;
			return;
		}
		if (gainType == GainType.Heal && !player.IsDead)
		{
			player.health = Mathf.Min(player.health + addition * Time.deltaTime, player.maxHealth);
		}
	}

	public float ReduceDamage(float amount)
	{
		if (gainType == GainType.Defence && Time.time < endTime)
		{
			return amount * Mathf.Clamp01(1f - addition);
		}
		return amount;
	}
}
