/*
 * Plain data holder for one dialogue entry, defaulting to empty strings, zero and false.
 */
using Split_Unicode;

public class StoreDialogueDataType
{
    public string fileName = string.Empty;
    public string bgm = string.Empty;
    public string bgImg = string.Empty;
    public int day = 0;
    public int choiceType = 0;
    public int storyIdx = 0;
    public bool isChargeFile = false;
}
