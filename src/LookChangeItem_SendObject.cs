public class LookChangeItem_SendObject
{
	public LookChangeSetData lookChangeSetData;

	public CharacterList who;
}
