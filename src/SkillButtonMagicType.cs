/// <summary>
/// Other names of the skill button kinds: Warrior is the combat skills.
/// </summary>
public static class SkillButtonMagicType
{
	public const UISkillButtonEvent.MagicType Warrior = UISkillButtonEvent.MagicType.Combat;
}
