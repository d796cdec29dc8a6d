/// <summary>
/// One script row that StoryManager reads from XML: music, background, sound, up to two actions
/// with details, speaker, slot, face, text and up to three scored choices. Position defaults to
/// NONE and face to COMMON.
/// </summary>
public class StoryData
{
	public string bgm;

	public string bgImg;

	public string soundFx;

	public StoryAction action1;

	public StoryAction action2;

	public string action1_detail;

	public string action2_detail;

	public CharacterList who;

	public CharacterPos position = CharacterPos.NONE;

	public FaceType face = FaceType.COMMON;

	public string name;

	public string ment;

	public string choice1;

	public string choice2;

	public string choice3;

	public int choice1_point;

	public int choice2_point;

	public int choice3_point;
}
