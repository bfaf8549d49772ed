/// <summary>
/// A mount the player can unlock and summon: its price, summoning favorability (raised by feeding)
/// and how that favorability decays.
/// </summary>
public class TamedEntity
{
	public bool isUnlocked;
	public int id;
	public MoneyType moneyType;
	public int price;

	public float summoningFavorability;
	public int maxSummoningFavorability;
	public int summoningSucceedFavorability;
	public float summoningFavorDec;
	public float summoningFavorDecPerMeter;

	public FeedController feedController;
}
