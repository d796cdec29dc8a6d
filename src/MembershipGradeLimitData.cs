/// <summary>
/// Plain data record linking a membership grade to a long point limit and a display name.
/// </summary>
public class MembershipGradeLimitData
{
	public MembershipGrade grade;

	public long limitPoint;

	public string gradeName;
}
