/*
 * Shows one character's introduction in a popup and, on confirmation, makes that character current
 * and moves to the scene their saved progress calls for. StartLayer takes the character from the
 * popup data and sets the portrait, dialogue and voice id. Choosing a character other than the
 * saved one first asks through a warning popup. GetNextScene picks the target, and SelectOK
 * updates the scene flags before switching.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupSelect : BCLayer {

	public CharacterManager characterManager;
	public CharacterList who;
	public UILabel labelDialogue;
	public string audioId;


	public UI2DSprite spriteBg;

	void Start()
	{
		Sprite sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle ("p08_bg");

		if (sprite != null)
			spriteBg.sprite2D = sprite;
	}

	public override void StartLayer ()
	{
		base.StartLayer ();

		// data is the CharacterList passed by the opening icon. It is unboxed through int, and the
		// same value indexes listSelectDialogue.
		who = (CharacterList)((int)data);
		characterManager.Who (who);
		labelDialogue.text = Singleton<GetXmlData>.Instance.listSelectDialogue [(int)who].message;
		audioId = string.Format ("{0}_INTRODUCE", who);
	}

	/// <summary>
	/// Stops the introduction voice when the popup closes, so it does not keep playing.
	/// </summary>
	void OnDisable()
	{
		if (AudioController.IsPlaying (audioId))
			AudioController.Stop (audioId);
	}

	public void OnClickSelect()
	{
		CheckChangeWho ();
	}

	void CheckChangeWho()
	{
		// NONE means no character has been chosen yet, so a first selection, or choosing the same
		// character again, skips the warning.
		if (Singleton<SaveData>.Instance.who != CharacterList.NONE && Singleton<SaveData>.Instance.who != who) {
			WarnSendData sendobj = new WarnSendData ();
			sendobj.description = Localization.Get ("text22");
			sendobj.tip = Localization.Get ("text23");
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup (Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallbackChangeWho, sendobj);
		} else {
			SelectOK ();
		}
	}

	void CallbackChangeWho(PopupRespond respond, object data)
	{
		if (respond == PopupRespond.YES) {
			SelectOK ();
		}
	}

	void SelectOK()
	{
		Singleton<SaveData>.Instance.who = who;
		string sceneName = GetNextScene().ToString();
		Dictionary<string, object> sendData = new Dictionary<string, object>();

		// Story gets send data for the current day, and other scenes get an empty dictionary.
		if (sceneName == SceneList.Story.ToString()) {
			sendData = Singleton<BaseSingleton>.Instance.GetStorySendData (who, Singleton<SaveData>.Instance.characterdata[who].GetSceneData().day, EndingType.NONE);
			Singleton<SaveData>.Instance.characterdata [who].ChangeSceneData (false, false, false, true);
		} else {
			Singleton<SaveData>.Instance.characterdata [who].ChangeSceneData (false, true, false, false);
		}

		// Returns to the scene if it is already on the stack, otherwise replaces the current one.
		if (BCSceneManager.Instance.IsContainsScene (sceneName))
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_POPFORNAME, sceneName, sendData);
		else
			BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_REPLACE, sceneName, sendData);

		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	SceneList GetNextScene()
	{
		// Starts at RoomNight. A character not yet introduced goes to Story, though the sleep
		// switch below can override that.
		SceneList nextScene = SceneList.RoomNight;
		SceneData sceneData = Singleton<SaveData>.Instance.characterdata[who].GetSceneData();
		StoryType storyType = Singleton<BaseSingleton>.Instance.GetStoryType(Singleton<SaveData>.Instance.characterdata[who].GetSceneData().day, who);

		if (!Singleton<SaveData>.Instance.characterdata[who].isIntroduce)
		{
			nextScene = SceneList.Story;
		}

		if(sceneData != null)
		{

			if (sceneData.isDoSleep)
			{
				switch(storyType)
				{
				case StoryType.COMMON:
					nextScene = SceneList.RoomNight;
					break;

				case StoryType.DATE1:
				case StoryType.DATE2:
				case StoryType.SPECIALDATE:
					nextScene = SceneList.RoomDate;
					break;

				case StoryType.PARTY1:
				case StoryType.PARTY2:
					nextScene = SceneList.RoomParty;
					break;

				case StoryType.ENDING:
					nextScene = SceneList.SelEnding;
					break;
				}
			}

			// For example, isDoSleep with DATE1 gives RoomDate, and with isDoEnterStory also set
			// it becomes Story. RoomNight is never redirected to Story here.
			if (sceneData.isDoEnterStory && nextScene != SceneList.RoomNight)
			{
				nextScene = SceneList.Story;
			}
		}

		return nextScene;
	}
		

	public void OnClickBtVoice()
	{
		if (AudioController.IsPlaying (audioId))
			AudioController.Stop (audioId);
		
		Singleton<BaseSingleton>.Instance.SoundPlay (audioId, SettingSoundType.VOICE);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}
}
