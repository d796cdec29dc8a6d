/// <summary>
/// Plain data record of a day, a percent, message text and an icon name.
/// </summary>
public class InsomniaMessage
{
	public int day;

	public int percent;

	public string message;

	public string iconName;
}
