/// <summary>
/// Plain data record holding an index, a name, a price and a membership point value.
/// </summary>
public class AudioData
{
	public int index;

	public string name;

	public long price;

	public long membershipPoint;
}
