/*
 * Plain data carrier holding a character, a day, an ending type and a story type that defaults to
 * COMMON.
 */
using UnityEngine;

public class StorySendDataType {

	public CharacterList who;
	public int day;
	public StoryType storyType = StoryType.COMMON;
	public EndingType endingType;

}
