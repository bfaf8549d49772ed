using UnityEngine;

/// <summary>
/// The player status panel: experience, defence and food level.
/// </summary>
public class NewUIPlayerStatus : MonoBehaviour
{
	public static NewUIPlayerStatus _instance;

	public UILabel expValue;

	void Awake()
	{
		_instance = this;
	}

	public void SetDefenseLevel(int defense)
	{
		throw new System.NotImplementedException();
	}

	public void SetFoodLevel(int foodLevel)
	{
		throw new System.NotImplementedException();
	}
}
