/// <summary>
/// Short visual effects served by SimpleEffectPool.
/// </summary>
public enum SimpleEffectType
{
	Love,
	Smoke,
	Fire
}
