/// <summary>
/// Plain data record pairing a character and a membership grade with a buff point value.
/// </summary>
public class MembershipGradeData
{
	public CharacterList who;

	public MembershipGrade grade;

	public int buffPoint;
}
