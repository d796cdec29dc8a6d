/// <summary>
/// Plain data record pairing a character with an integer point limit.
/// </summary>
public class HappyEndingLimitData
{
	public CharacterList who;

	public int limitPoint;
}
