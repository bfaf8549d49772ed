/// <summary>
/// Marks the small UI animations (zoom, translate) driven by their owners.
/// </summary>
public interface IUIAnimation
{
}
