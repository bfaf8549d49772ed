/// <summary>
/// A quest: what to do, its progress, its bonus (experience plus coins or gems) and an optional
/// precondition that must hold before it can become active.
/// </summary>
public class Mission
{
	/// <summary>
	/// A condition a mission waits for besides its parent missions.
	/// </summary>
	public class Precondition
	{
		public bool CheckPrecondition()
		{
			throw new System.NotImplementedException();
		}
	}

	public Precondition precondition;

	private int bonusExperience;
	private int bonusType;
	private int bonusAmount;

	public int BonusExperience
	{
		get
		{
			return bonusExperience;
		}
	}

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

	public bool IsCompleted
	{
		get
		{
			throw new System.NotImplementedException();
		}
	}

	public string GetDescription()
	{
		throw new System.NotImplementedException();
	}

	public string GetProgress()
	{
		throw new System.NotImplementedException();
	}

	public void OnFinish()
	{
		throw new System.NotImplementedException();
	}
}
