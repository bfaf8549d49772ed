/*
 * Carries everything AnimalCreator.Create needs to spawn or restore one animal. Six constructors
 * combine the required type, position, rotation, health and time tick with optional taming values,
 * buff state and a saved centerAxis, and each optional part sets its own flag or marker.
 */
using UnityEngine;

public class AnimalCreateRequest
{
	public AnimalType animalType;
	public Vector3 position;
	public Quaternion rotation;
	public float health;
	
	/// <summary>
	/// Set only by the constructors that take favorability and probability; when false, those two
	/// stay 0 and Create skips SetTamingState.
	/// </summary>
	public bool setTamingFlag;
	public float favorability;
	public int probability;
	
	/// <summary>
	/// None unless a buff constructor is used; Create restores the buff only when this is not None.
	/// </summary>
	public BuffType buffType;
	public int buffLevel;
	public float buffPassedTime;
	
	public int lastTimeTick;
	
	/// <summary>
	/// Set only by the constructors taking centerAxis; Create then treats position as relative to
	/// that axis and shifts it to the world's current one.
	/// </summary>
	public bool checkAxis;
	public Vector3i centerAxis;
	
	/// <summary>
	/// Plain spawn with no taming, buff or axis data.
	/// </summary>
	public AnimalCreateRequest(AnimalType type, Vector3 pos, Quaternion rotation, float health, int timeTick)
	{	
		this.animalType = type;
		this.position = pos;
		this.rotation = rotation;
		this.health = health;
		this.setTamingFlag = false;
		this.buffType = BuffType.None;
		this.lastTimeTick = timeTick;
		this.checkAxis = false;
	}
	
	/// <summary>
	/// Spawn carrying taming values.
	/// </summary>
	public AnimalCreateRequest(AnimalType type, Vector3 pos, Quaternion rotation, float health, int timeTick, float favorability, int probability)
	{	
		this.animalType = type;
		this.position = pos;
		this.rotation = rotation;
		this.health = health;
		this.favorability = favorability;
		this.probability = probability;
		this.setTamingFlag = true;
		this.buffType = BuffType.None;
		this.lastTimeTick = timeTick;
		this.checkAxis = false;
	}
	
	/// <summary>
	/// Spawn restoring a buff's type, level and elapsed time.
	/// </summary>
	public AnimalCreateRequest(AnimalType type, Vector3 pos, Quaternion rotation, float health, int timeTick, BuffType buffType, int buffLevel, float buffPassedTime)
	{
		this.animalType = type;
		this.position = pos;
		this.rotation = rotation;
		this.health = health;
		this.setTamingFlag = false;
		this.buffType = buffType;
		this.buffLevel = buffLevel;
		this.buffPassedTime = buffPassedTime;
		this.lastTimeTick = timeTick;
		this.checkAxis = false;
	}
	
	/// <summary>
	/// Buff spawn whose position was saved against centerAxis.
	/// </summary>
	public AnimalCreateRequest(AnimalType type, Vector3 pos, Quaternion rotation, float health, int timeTick, BuffType buffType, int buffLevel, float buffPassedTime, Vector3i centerAxis)
	{
		this.animalType = type;
		this.position = pos;
		this.rotation = rotation;
		this.health = health;
		this.setTamingFlag = false;
		this.buffType = buffType;
		this.buffLevel = buffLevel;
		this.buffPassedTime = buffPassedTime;
		this.lastTimeTick = timeTick;
		this.checkAxis = true;
		this.centerAxis = centerAxis;
	}
	
	public AnimalCreateRequest(AnimalType type, Vector3 pos, Quaternion rotation, float health, int timeTick, float favorability, int probability, BuffType buffType, int buffLevel, float buffPassedTime)
	{	
		this.animalType = type;
		this.position = pos;
		this.rotation = rotation;
		this.health = health;
		this.favorability = favorability;
		this.probability = probability;
		this.setTamingFlag = true;
		this.buffType = buffType;
		this.buffLevel = buffLevel;
		this.buffPassedTime = buffPassedTime;
		this.lastTimeTick = timeTick;
		this.checkAxis = false;
	}
	
	/// <summary>
	/// Taming, buff and centerAxis together; the only constructor that sets every field.
	/// </summary>
	public AnimalCreateRequest(AnimalType type, Vector3 pos, Quaternion rotation, float health, int timeTick, float favorability, int probability, BuffType buffType, int buffLevel, float buffPassedTime, Vector3i centerAxis)
	{	
		this.animalType = type;
		this.position = pos;
		this.rotation = rotation;
		this.health = health;
		this.favorability = favorability;
		this.probability = probability;
		this.setTamingFlag = true;
		this.buffType = buffType;
		this.buffLevel = buffLevel;
		this.buffPassedTime = buffPassedTime;
		this.lastTimeTick = timeTick;
		this.checkAxis = true;
		this.centerAxis = centerAxis;
	}
}
