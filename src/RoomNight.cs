/*
 * Night room scene for the saved character. It shows the character, holds that character's outfit
 * sets for the outfit list and pushes the skinship or voice scene. Sleeping records the night,
 * works out the day's story type and replaces this scene with the date room, the party room, the
 * ending choice or the story itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 밤의 방: 입은 옷의 캐릭터, 불면 메세지, 옷 갈아입기 목록, 잠자기.
/// </summary>
public class RoomNight : BCScene
{
	public CharacterList who;
	public List<LookChangeSetData> listLookChangeSetData;

	public CharacterManager_Preview character;
	public InsomniaMessageManager insomniaMessageManager;
	public LookChangeItemManager lookChangeItemManager;
	public PopupManager_RoomNight popupManager;

	protected override void Awake()
	{
		base.Awake();
		who = Singleton<SaveData>.Instance.who;
		// The list is read by position, and LookChangeItem rows take their set by index in it.
		listLookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who];
	}

	void Start()
	{
		character.Who(who);
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_room2", SettingSoundType.BGM);
	}

	/// <summary>
	/// 잠자기: 그날의 잠을 기록하고 그날의 이야기(데이트, 파티, 엔딩)로 간다.
	/// </summary>
	public void OnClickBtSleep()
	{
		CharacterType characterData = Singleton<SaveData>.Instance.characterdata[who];
		// The third flag records the sleep, and the day is read only after that.
		characterData.ChangeSceneData(false, false, true, false);
		int day = characterData.GetSceneData().day;

		SceneList next = SceneList.Story;
		// DATE1 goes to RoomDate, PARTY2 to RoomParty and ENDING to SelEnding. Any other type,
		// such as COMMON, stays on Story.
		switch (Singleton<BaseSingleton>.Instance.GetStoryType(day, who))
		{
		case StoryType.DATE1:
		case StoryType.DATE2:
		case StoryType.SPECIALDATE:
			next = SceneList.RoomDate;
			break;
		case StoryType.PARTY1:
		case StoryType.PARTY2:
			next = SceneList.RoomParty;
			break;
		case StoryType.ENDING:
			next = SceneList.SelEnding;
			break;
		}

		Dictionary<string, object> sendData = null;
		if (next == SceneList.Story)
		{
			sendData = Singleton<BaseSingleton>.Instance.GetStorySendData(who, day);
			// Only the direct-to-story path sets the fourth flag here, after the send data has
			// been built.
			characterData.ChangeSceneData(false, false, false, true);
		}
		// Replace takes the room off the stack, whereas the skinship and voice buttons push and
		// return here.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, next.ToString(), sendData);
	}

	public void OnClickBtSkinship()
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Skinship.ToString(), null);
	}

	public void OnClickBtVoice()
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Voice.ToString(), null);
	}
}
