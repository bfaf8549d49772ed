using UnityEngine;

/// <summary>
/// The player's body: skills, hunger, gain buffs, riding and the first-person camera.
/// </summary>
public class EntityPlayer : Entity
{
	/// <summary>
	/// Deaths so far in this session; the revive offer ends at the third.
	/// </summary>
	public static int DeadNumber;

	public Transform trCamera;
	public NewUIPlayerStatus uiPlayerStatus;

	public SkillManager skillManager;
	public HungerController hungerController;
	public EntityPlayerBuffController buffController;

	public bool isRiding;
	public bool forbidPortal;

	protected override void AwakeInternal()
	{
		base.AwakeInternal();
		skillManager = new SkillManager();
		hungerController = new HungerController();
		buffController = new EntityPlayerBuffController(this);
	}

	public bool IsDead
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public bool IsFullHealth
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public void Dismount()
	{
		throw new System.NotImplementedException();
	}

	public float GetDamage()
	{
		throw new System.NotImplementedException();
	}

	public Quaternion GetRotation()
	{
		throw new System.NotImplementedException();
	}

	public void Mount(EntityLiving entity, bool byPlayer)
	{
		throw new System.NotImplementedException();
	}

	public void OnActionComplete(PlayerAction action, float amount)
	{
		throw new System.NotImplementedException();
	}

	public void OnRecoveryAll()
	{
		throw new System.NotImplementedException();
	}

	public void ResetOnPortalState()
	{
		throw new System.NotImplementedException();
	}

	public void SetRotation(Quaternion rotation)
	{
		throw new System.NotImplementedException();
	}

	public void StopMove()
	{
		throw new System.NotImplementedException();
	}
}
