/*
 * Shows only the ending buttons whose type appears in IsWhitchEnding's list for the saved
 * character. A chosen button replaces this scene with the day-15 story for that ending.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 15일째 엔딩 선택 씬: IsWhitchEnding 이 허락한 엔딩만 고를 수 있다.
/// </summary>
public class SelEnding : BCScene
{
	public BtEndingLayout[] btEndingLayouts;

	private CharacterList who;

	void Start()
	{
		who = Singleton<SaveData>.Instance.who;
		List<EndingType> listEnding = Singleton<BaseSingleton>.Instance.IsWhitchEnding(who);
		for (int i = 0; i < btEndingLayouts.Length; i++)
		{
			// Buttons are switched on or off by membership in the list, so a button whose type is
			// missing from it is hidden.
			btEndingLayouts[i].SetActive(listEnding.Contains(btEndingLayouts[i].endingType));
		}
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_love", SettingSoundType.BGM);
	}

	public void OnClickBtEnding(BtEndingLayout _layout)
	{
		// The day is fixed at 15 here.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Story.ToString(), Singleton<BaseSingleton>.Instance.GetStorySendData(who, 15, _layout.endingType));
	}
}
