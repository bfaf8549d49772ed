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

	public void Reset()
	{
		isHited = false;
	}
}
