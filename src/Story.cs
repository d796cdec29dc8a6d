using UnityEngine;

/// <summary>
/// 스토리 씬 루트: 넘겨받은 StorySendDataType 으로 StoryManager 를 시작한다.
/// </summary>
public class Story : BCScene
{
	public StoryManager storyManager;

	void Start()
	{
		StorySendDataType sendData = null;
		object value;
		if (data != null && data.TryGetValue(Singleton<Strings>.Instance.key_storySendDataType, out value))
		{
			sendData = value as StorySendDataType;
		}
		// 데이터 없이 열리면 프롤로그
		if (sendData == null)
		{
			sendData = new StorySendDataType();
			sendData.who = CharacterList.NONE;
			sendData.storyType = StoryType.PROLOGUE;
			sendData.endingType = EndingType.NONE;
		}
		storyManager.story = this;
		storyManager.Init(sendData.who, sendData.day, sendData.storyType, sendData.endingType);
	}
}
