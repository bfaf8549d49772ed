/// <summary>
/// A kill mission: kill goal creatures of one kind (counted by MissionController.killCounter from
/// the time the mission became active); its bonus is experience plus coins, gems or an item, and
/// an optional precondition (a player level) must hold before it can become active. The text is
/// the string "mission_" + id, with {0} for the goal.
/// </summary>
public class Mission
{
	/// <summary>
	/// A condition a mission waits for besides its parent missions: the player's level.
	/// </summary>
	public class Precondition
	{
		public int level;

		public Precondition(int level)
		{
			this.level = level;
		}

		public bool CheckPrecondition()
		{
			return MonoInstance<World>.instance.player.skillManager.Level >= level;
		}
	}

	public Precondition precondition;

	public int id;
	/// <summary>
	/// The livingID of the creatures to kill.
	/// </summary>
	public int targetID;
	public int goal;
	/// <summary>
	/// The kill count of targetID when the mission became active.
	/// </summary>
	public int startCount;
	/// <summary>
	/// Set once the player was told that the mission is completed.
	/// </summary>
	public bool isNotified;
	public bool isFinished;

	private int bonusExperience;
	private int bonusType;
	private int bonusAmount;

	public Mission(int id, int targetID, int goal, int bonusExperience, int bonusType, int bonusAmount)
	{
		this.id = id;
		this.targetID = targetID;
		this.goal = goal;
		this.bonusExperience = bonusExperience;
		this.bonusType = bonusType;
		this.bonusAmount = bonusAmount;
	}

	public int BonusExperience
	{
		get
		{
			return bonusExperience;
		}
	}

	/// <summary>
	/// 0 coins, 1 gems, otherwise the id of the item given.
	/// </summary>
	public int BonusType
	{
		get
		{
			return bonusType;
		}
	}

	public int BonusAmount
	{
		get
		{
			return bonusAmount;
		}
	}

	private int Count
	{
		get
		{
			return MonoInstance<MissionController>.instance.killCounter.GetKillCount(targetID) - startCount;
		}
	}

	public bool IsCompleted
	{
		get
		{
			return Count >= goal;
		}
	}

	public string GetDescription()
	{
		return string.Format(GlobalStringManager.dict["mission_" + id], goal);
	}

	public string GetProgress()
	{
		return System.Math.Min(Count, goal) + "/" + goal;
	}

	/// <summary>
	/// Claims the bonus of a completed mission, once, and lets the controller activate its
	/// children.
	/// </summary>
	public void OnFinish()
	{
		if (isFinished || !IsCompleted)
		{
			return;
		}
		isFinished = true;
		World.instance.player.skillManager.AddExperience(bonusExperience);
		if (bonusType == 0)
		{
			GlobalData.coins += bonusAmount;
		}
		else if (bonusType == 1)
		{
			GlobalData.gems += bonusAmount;
		}
		else
		{
			MonoInstance<World>.instance.itemPackage.AddItem(bonusType, bonusAmount);
		}
		GlobalDataFile.SaveData();
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshMoney();
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshShortPackage();
		MonoInstance<MissionController>.instance.FinishMission(this);
	}
}
