using UnityEngine;

/// <summary>
/// The player status panel: level (which the mount tab reads back as the player's experience), the
/// experience gathered, defence and food level.
/// </summary>
public class NewUIPlayerStatus : MonoBehaviour
{
	public static NewUIPlayerStatus _instance;

	public UILabel expValue;
	public UILabel experienceValue;
	public UILabel defenseValue;
	public UILabel foodValue;

	void Awake()
	{
		_instance = this;
		expValue.text = "0";
		defenseValue.text = "0";
		foodValue.text = "0";
	}

	void Update()
	{
		EntityPlayer player = MonoInstance<World>.instance.player;
		expValue.text = player.skillManager.Level.ToString();
		experienceValue.text = player.skillManager.experience.ToString();
		SetFoodLevel(player.hungerController.foodLevel);
	}

	public void SetDefenseLevel(int defense)
	{
		defenseValue.text = defense.ToString();
	}

	public void SetFoodLevel(int foodLevel)
	{
		foodValue.text = foodLevel.ToString();
	}
}
