/// <summary>
/// What a creature's behaviour tree reads and writes each frame.
/// </summary>
[System.Serializable]
public class BevInputData
{
	public EntityLiving entity;
	public EntityPlayer entityPlayer;
	public float deltaTime;
	public bool isHited;
	// Game time (TimeManager) of the last attack, for the attack and cool-down nodes.
	public float lastAttackTime = -100.0f;

	public void Reset()
	{
		isHited = false;
		lastAttackTime = -100.0f;
	}
}
