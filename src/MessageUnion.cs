/// <summary>
/// A queued message and whether its hint dot flies to the mission button.
/// </summary>
public class MessageUnion
{
	public string message;
	public bool showHint;

	public MessageUnion(string message, bool showHint)
	{
		this.message = message;
		this.showHint = showHint;
	}
}
