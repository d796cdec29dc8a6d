using UnityEngine;
using System;

/// <summary>
/// 스토리가 끝난 뒤의 선택 씬: 다음 밤(RoomNight)으로 가거나 캐릭터 선택(Main)으로 돌아간다.
/// </summary>
public class ChoiceScene : BCScene
{
	public static event Action GetRewardReview;

	public GameObject popupReviewObj;

	void Start()
	{
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_main", SettingSoundType.BGM);
		Main.OpenReview(popupReviewObj, GetRewardReview);
	}

	public void OnClickBtNext()
	{
		// 프롤로그만 본 경우에는 캐릭터가 없으므로 선택으로 간다.
		if (Singleton<SaveData>.Instance.who == CharacterList.ME || Singleton<SaveData>.Instance.who == CharacterList.NONE)
		{
			OnClickBtSelect();
			return;
		}

		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.RoomNight.ToString(), null);
	}

	public void OnClickBtSelect()
	{
		BCSceneManager.ACTION action = BCSceneManager.Instance.IsContainsScene(SceneList.Main.ToString()) ? BCSceneManager.ACTION.ACTION_POPFORNAME : BCSceneManager.ACTION.ACTION_REPLACE;
		BCSceneManager.Instance.Action(action, SceneList.Main.ToString(), null);
	}
}
