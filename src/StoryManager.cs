/*
 * Plays a scripted story for one character and day. Init picks an XML file of StoryData rows, may
 * resume a saved position, and then each tap or choice advances through GetData. GetData applies
 * the row's music, name, text, sound, choices, actions and background, with the character update
 * deferred through a coroutine. Some actions hand control to popups, and their callbacks call
 * InitData(true, ...) to load a YES or NO follow-up file. EndStory records progress in SaveData
 * once and then leaves for the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryManager : MonoBehaviour
{
	/// <summary>
	/// Same parameter list as CallbackArrivalAlarm and ActiveStoryBox.
	/// </summary>
	public delegate void CALLBACK(bool isActiveBt, bool isActiveObj = false, bool isNextData = false);

	public Story story;

	public PopupManager_Story popupManager;

	private CharacterList who;

	private int day;

	public StoryType storyType;

	public EndingType endingType;

	public string fileName;

	public UILabel LabelDay;

	public UI2DSprite bgImg;

	public Animation bgFIOAni;

	public GameObject dayObj;

	public UILabel LabelWhoEnding;

	public GameObject EndingObj;

	public GameObject TopbarObj;

	public CharacterManager[] characterPos;

	public StoryBoxManager storyboxManager;

	public GameObject storyBoxObj;

	public GameObject itemcutObj;

	public GameObject minicutObj;

	public GameObject datecutObj;

	public GameObject illustObj;

	public ArrivalAlarmManager arrivalAlarm;

	public CameraShake cameraShake;

	public Animator alphaEffect;

	public GameObject alphaEffectObj;

	public GameObject prefabParentObj;

	public GameObject partyEnterObj;

	/// <summary>
	/// Index of the next row to read. GetData post-increments it, so while a row is on screen
	/// storyIdx - 1 is that row.
	/// </summary>
	private int storyIdx;

	/// <summary>
	/// Replaced completely each time SetFilePath loads a file.
	/// </summary>
	private List<StoryData> storyData = new List<StoryData>();

	/// <summary>
	/// Makes EndStory run at most once.
	/// </summary>
	private bool isEnd;

	private StoryData currentData = new StoryData();

	/// <summary>
	/// Last non-blank music and background names. They are saved for resume and are the starting
	/// values when fast-forwarding.
	/// </summary>
	private string bgm = string.Empty;

	private string bgImgName = string.Empty;

	/// <summary>
	/// Slot of the last active character, set by SetCharacter and read by CH_APPEAR, CH_MOVE and
	/// ALPHA. SetCharacter runs from a coroutine started after SetAction, so those actions see the
	/// slot left by the previous row.
	/// </summary>
	private CharacterPos currentChPos = CharacterPos.NONE;

	public bool isNotFirstStoryFile;

	public bool isPassChoice;

	/// <summary>
	/// Set when a loaded file name contains "YES". Nothing in this class sets it back to false.
	/// </summary>
	public bool isChargeFile;

	/// <summary>
	/// Local positions indexed by the CharacterPos value cast to int, the same index used for
	/// characterPos.
	/// </summary>
	private Vector2[] characterPosValue = new Vector2[3]
	{
		new Vector2(-260f, 0f),
		new Vector2(-130f, 0f),
		new Vector2(-18f, 0f)
	};

	/// <summary>
	/// Order matters. InitData(false) first loads the default file, SetOldData may then replace it
	/// with a saved file from the same day, and only then does GetData show a row. PROLOGUE and
	/// ENDING never resume.
	/// </summary>
	public void Init(CharacterList _who, int _day, StoryType _storyType, EndingType _endingType)
	{
		who = _who;
		day = _day;
		storyType = _storyType;
		endingType = _endingType;
		InitData(false);
		if (storyType != StoryType.PROLOGUE && storyType != StoryType.ENDING)
		{
			StoreDialogueDataType currentStoredStory = Singleton<SaveData>.Instance.characterdata[who].GetCurrentStoredStory();
			if (currentStoredStory.day == day)
			{
				SetOldData(currentStoredStory);
			}
		}
		InitUI();
		GetData();
	}

	/// <summary>
	/// With isNext, records the current file as met but not finished, loads the follow-up file and
	/// shows its first row. Without isNext the caller must call GetData itself.
	/// </summary>
	private void InitData(bool isNext, StoryChoiceType choiceType = StoryChoiceType.CHOICE01)
	{
		if (isNext)
		{
			Singleton<SaveData>.Instance.characterdata[who].AddListMetDay(day, storyType, endingType, fileName, who, false, isChargeFile);
		}
		SetFilePath(choiceType, isNext);
		storyIdx = 0;
		ActiveStoryBox(true);
		if (isNext)
		{
			GetData();
			// Runs after GetData, so the saved index is already 1.
			SetCurrentStoredStory();
		}
	}

	/// <summary>
	/// The stored index was saved after GetData had advanced it, so resuming shows the row after
	/// the one that was on screen. Setting isNotFirstStoryFile lets the resumed first row fade its
	/// background.
	/// </summary>
	private void SetOldData(StoreDialogueDataType _oldData)
	{
		fileName = _oldData.fileName;
		isChargeFile = _oldData.isChargeFile;
		SetFilePath(fileName);
		storyIdx = _oldData.storyIdx;
		SetBgImg(_oldData.bgImg);
		SetBgm(_oldData.bgm);
		isNotFirstStoryFile = true;
	}

	private void InitUI()
	{
		// Hides every character slot so that no figure from before stays visible until the first
		// row's SetCharacter.
		for (int i = 0; i < characterPos.Length; i++)
		{
			if (characterPos[i].gameObject.activeSelf)
			{
				characterPos[i].gameObject.SetActive(false);
			}
		}
		storyboxManager.Init(who);
		// Any ending type but NONE switches the header to the ending label instead of the day
		// counter.
		if (endingType != EndingType.NONE)
		{
			InitEndingUI();
			return;
		}
		// For example, day 3 shows "3DAY".
		LabelDay.text = string.Format("{0}DAY", day);
		dayObj.SetActive(true);
		TopbarObj.SetActive(true);
		EndingObj.SetActive(false);
	}

	/// <summary>
	/// Ending values other than SAD, HAPPY and NORMAL leave the ending text empty.
	/// </summary>
	private void InitEndingUI()
	{
		dayObj.SetActive(false);
		TopbarObj.SetActive(false);
		EndingObj.SetActive(true);
		string endingText = string.Empty;
		switch (endingType)
		{
		case EndingType.SAD:
			endingText = Localization.Get("text268");
			break;
		case EndingType.HAPPY:
			endingText = Localization.Get("text269");
			break;
		case EndingType.NORMAL:
			endingText = Localization.Get("text270");
			break;
		}
		// The text267 string is appended to the format string itself, so any braces in it would be
		// read as format items.
		LabelWhoEnding.text = string.Format("{0} {1}" + Localization.Get("text267"), Singleton<Strings>.Instance.BoyNames[(int)who], endingText);
	}

	public void OnClickStoryBox()
	{
		GetData();
	}

	/// <summary>
	/// Past the last row this ends the story instead. Otherwise it consumes the row and applies its
	/// parts. SetAction runs before SetBgImg, and SetBgImg schedules the character update.
	/// </summary>
	public void GetData(bool isSkip = false)
	{
		if (storyIdx >= storyData.Count)
		{
			EndStory();
			return;
		}
		currentData = storyData[storyIdx++];
		SetBgm(currentData.bgm);
		SetName();
		SetMent();
		SetEffectSound(currentData.soundFx);
		SetChoice();
		SetAction();
		SetBgImg(currentData.bgImg);
		// The skip button follows CheckSkipCondition, so it stays off on choice rows, near the end
		// and on PARTYENTER or CHECKCLOTHES rows.
		storyboxManager.ActiveBtSkip(fileName, CheckSkipCondition(false));
	}

	/// <summary>
	/// Shows the row's character in one slot and hides the others. A NONE or undefined speaker
	/// falls back to this story's character with position NONE. An undefined position is logged and
	/// forced to CENTER.
	/// </summary>
	private void SetCharacter()
	{
		CharacterList who = currentData.who;
		CharacterPos position = currentData.position;
		if (who == CharacterList.NONE || !Enum.IsDefined(typeof(CharacterList), who))
		{
			who = this.who;
			position = CharacterPos.NONE;
		}
		if (!Enum.IsDefined(typeof(CharacterPos), position))
		{
			Debug.LogError($"캐릭터 위치값 틀림!!! 인덱스:{storyIdx - 1}, 틀린값:{position}");
			position = CharacterPos.CENTER;
		}
		if (position != CharacterPos.NONE)
		{
			characterPos[(int)position].StoryWho(who);
		}
		for (int i = 0; i < characterPos.Length; i++)
		{
			if (i == (int)position)
			{
				// The slot is drawn transparent only when the row has no ALPHA action.
				if (IsDontHaveAction(currentData.action1, currentData.action2, StoryAction.ALPHA))
				{
					characterPos[i].CharacterAlpha(false);
				}
				else
				{
					characterPos[i].CharacterAlpha(true);
				}
				// Faces are set only for characters whose enum value lies between CHANGWOOK and
				// JISEONG, so this depends on the enum's order.
				if (who >= CharacterList.CHANGWOOK && who <= CharacterList.JISEONG)
				{
					FaceType face = currentData.face;
					if (face == FaceType.NONE || !Enum.IsDefined(typeof(FaceType), face))
					{
						Debug.LogError($"캐릭터 표정 틀림!!! 인덱스:{storyIdx - 1}, 틀린값:{face},  캐릭터포지션:{position}");
						face = FaceType.COMMON;
					}
					characterPos[i].ChangeFace(face);
				}
				characterPos[i].transform.localPosition = characterPosValue[i];
				if (!characterPos[i].gameObject.activeSelf)
				{
					characterPos[i].gameObject.SetActive(true);
				}
			}
			else if (characterPos[i].gameObject.activeSelf)
			{
				characterPos[i].gameObject.SetActive(false);
			}
			// Ends as the highest active slot. If no slot is active, the previous value stays.
			if (characterPos[i].gameObject.activeSelf)
			{
				currentChPos = (CharacterPos)i;
			}
		}
	}

	private void SetName()
	{
		storyboxManager.SetName(currentData.name);
	}

	private void SetMent()
	{
		storyboxManager.SetMent(currentData.ment);
	}

	/// <summary>
	/// A null or blank name keeps the current music. Any other name is trimmed, played and
	/// remembered for saving.
	/// </summary>
	private void SetBgm(string _name)
	{
		if (_name != null)
		{
			_name = _name.Trim();
			if (_name != string.Empty)
			{
				Singleton<BaseSingleton>.Instance.SoundPlay(_name, SettingSoundType.BGM, false);
				bgm = _name;
			}
		}
	}

	/// <summary>
	/// Only null is skipped. Unlike SetBgm, the name is not trimmed.
	/// </summary>
	private void SetEffectSound(string _name)
	{
		if (_name != null)
		{
			Singleton<BaseSingleton>.Instance.SoundPlay(_name, SettingSoundType.EFFECT, false);
		}
	}

	/// <summary>
	/// Compares against the sprite object's name, not bgImgName. When the change fades, the swap
	/// and character update wait half the fade clip so they happen while the screen is covered. No
	/// fade on the very first line of the first file, or when the line has its own FI/FO. A blank
	/// name keeps the background.
	/// </summary>
	private void SetBgImg(string _name)
	{
		string bgName = _name;
		float waitTime = 0f;
		if (bgName != null)
		{
			bgName = bgName.Trim();
			if (bgName != string.Empty && bgImg.name != bgName)
			{
				// Updated at once for saving, although the sprite itself swaps only after the
				// wait.
				bgImgName = bgName;
				if (IsDontHaveAction(currentData.action1, currentData.action2, StoryAction.FI) && IsDontHaveAction(currentData.action1, currentData.action2, StoryAction.FO) && (storyIdx > 1 || isNotFirstStoryFile))
				{
					bgFIOAni.Play();
					// For example, a 1 s clip gives a 0.5 s wait.
					waitTime = bgFIOAni.clip.length / 2f;
				}
				StartCoroutine(WaitSetBg(waitTime, bgName));
			}
		}
		// Runs even when the background is unchanged, then with zero wait.
		StartCoroutine(WaitSetCharacter(waitTime));
	}

	private IEnumerator WaitSetBg(float _waitTime, string _bgImg)
	{
		yield return new WaitForSeconds(_waitTime);
		// If the bundle returns no sprite, the old background stays.
		Sprite imageFromBundle = Singleton<BaseSingleton>.Instance.GetImageFromBundle(_bgImg);
		if (imageFromBundle != null)
		{
			bgImg.sprite2D = imageFromBundle;
		}
	}

	private IEnumerator WaitSetCharacter(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		SetCharacter();
	}

	private void SetChoice()
	{
		// A null choice1 means the row has no choice. choice2 and choice3 are passed on as they
		// are.
		if (currentData.choice1 != null)
		{
			storyboxManager.ShowChoice(currentData.choice1, currentData.choice2, currentData.choice3, currentData.choice1_point, currentData.choice2_point, currentData.choice3_point, currentData);
		}
	}

	/// <summary>
	/// Clearing runs first, so an overlay that this row uses again is left visible rather than
	/// hidden and reopened.
	/// </summary>
	private void SetAction()
	{
		InitActionAlways();
		InitActionForType(currentData.action1, currentData.action2);
		SetActionSeparate(currentData.action1, currentData.action1_detail);
		SetActionSeparate(currentData.action2, currentData.action2_detail);
	}

	private void InitActionAlways()
	{
		// Stops any shake left from the previous row. SHAKE only lasts for the row that sets it.
		if (cameraShake.shake != 0f)
		{
			cameraShake.shake = 0f;
		}
	}

	/// <summary>
	/// Hides each cut overlay, and the fade overlay, only when neither of this row's actions uses
	/// it. This way they persist over consecutive rows that repeat the action.
	/// </summary>
	private void InitActionForType(StoryAction action1, StoryAction action2)
	{
		if (IsDontHaveAction(action1, action2, StoryAction.ITEMCUT))
		{
			InitObj(itemcutObj);
		}
		if (IsDontHaveAction(action1, action2, StoryAction.MINICUT))
		{
			InitObj(minicutObj);
		}
		if (IsDontHaveAction(action1, action2, StoryAction.DATECUT))
		{
			InitObj(datecutObj);
		}
		if (IsDontHaveAction(action1, action2, StoryAction.ILLUSTE))
		{
			InitObj(illustObj);
		}
		if (IsDontHaveAction(action1, action2, StoryAction.FI) && IsDontHaveAction(action1, action2, StoryAction.FO) && IsDontHaveAction(action1, action2, StoryAction.FIO) && IsDontHaveAction(action1, action2, StoryAction.BLACK) && IsDontHaveAction(action1, action2, StoryAction.EYETWINKLE) && alphaEffectObj.activeSelf)
		{
			alphaEffectObj.SetActive(false);
		}
	}

	/// <summary>
	/// True when neither action equals the one asked about.
	/// </summary>
	private bool IsDontHaveAction(StoryAction action1, StoryAction action2, StoryAction _isThisAction)
	{
		bool result = true;
		if (_isThisAction == action1)
		{
			result = false;
		}
		if (_isThisAction == action2)
		{
			result = false;
		}
		return result;
	}

	private void InitObj(GameObject _obj)
	{
		if (_obj.activeSelf)
		{
			_obj.SetActive(false);
		}
	}

	/// <summary>
	/// Undefined values are logged and ignored. Defined actions not listed here, such as
	/// CHARGECHOICE, do nothing in this method.
	/// </summary>
	private void SetActionSeparate(StoryAction action, string actionDetail)
	{
		if (!Enum.IsDefined(typeof(StoryAction), action))
		{
			Debug.LogError("액션 잘못 들어옴 : 액션-" + action + " 인덱스-" + storyIdx);
			return;
		}
		switch (action)
		{
		case StoryAction.FI:
			alphaEffectObj.SetActive(true);
			alphaEffect.Play("AlphaEffect_FI");
			break;
		case StoryAction.FO:
			alphaEffectObj.SetActive(true);
			alphaEffect.Play("AlphaEffect_FO");
			break;
		case StoryAction.FIO:
			alphaEffectObj.SetActive(true);
			alphaEffect.Play("AlphaEffect_FIO");
			break;
		case StoryAction.CH_APPEAR:
		{
			if (currentChPos == CharacterPos.NONE)
			{
				break;
			}
			// The clip name comes from the slot name, for example "CENTER_CH_APPEAR".
			characterPos[(int)currentChPos].ani.Play($"{currentChPos}_CH_APPEAR");
			break;
		}
		case StoryAction.CH_MOVE:
		{
			if (currentChPos == CharacterPos.NONE)
			{
				Debug.LogError("포지션 값이 안 들어옴");
				break;
			}
			characterPos[(int)currentChPos].ani.Play($"{currentChPos}_CH_MOVE");
			break;
		}
		case StoryAction.SHAKE:
		{
			cameraShake.shake = 0.6f;
			break;
		}
		case StoryAction.EYETWINKLE:
			alphaEffectObj.SetActive(true);
			alphaEffect.Play("AlphaEffect_EyeTwinkle");
			break;
		case StoryAction.BLACK:
			alphaEffectObj.SetActive(true);
			alphaEffect.Play("AlphaEffect_Black");
			break;
		case StoryAction.ITEMCUT:
			SetCutImage(itemcutObj, StoryAction.ITEMCUT, actionDetail);
			break;
		case StoryAction.MINICUT:
			SetCutImage(minicutObj, StoryAction.MINICUT, actionDetail);
			break;
		case StoryAction.DATECUT:
			SetCutImage(datecutObj, StoryAction.DATECUT, actionDetail);
			break;
		case StoryAction.ILLUSTE:
			SetCutImage(illustObj, StoryAction.ILLUSTE, actionDetail);
			break;
		case StoryAction.ALPHA:
			if (!(currentChPos == CharacterPos.NONE))
			{
				characterPos[(int)currentChPos].CharacterAlpha(true);
			}
			break;
		case StoryAction.ARRIVAL_ALARM:
			// Keeps the box visible with its button disabled. CallbackArrivalAlarm decides what
			// happens next.
			ActiveStoryBox(false, false);
			arrivalAlarm.SetValue(actionDetail, CallbackArrivalAlarm);
			break;
		case StoryAction.PARTYENTER:
		{
			ActiveStoryBox(false, true);
			// The prefab copy is parented under prefabParentObj with its scale and position reset.
			// CallbackPartyEnter then loads the follow-up file.
			GameObject partyEnterInstance = UnityEngine.Object.Instantiate(partyEnterObj);
			Transform tr = partyEnterInstance.transform;
			tr.parent = prefabParentObj.transform;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
			partyEnterInstance.GetComponent<PartyEnterManager>().SetValue(who, CallbackPartyEnter);
			break;
		}
		case StoryAction.CHECKCLOTHES:
			ActiveStoryBox(false, true);
			// If look item 3 is not bought, a purchase popup opens. Otherwise it goes straight to
			// the YES follow-up.
			if (!Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, 3))
			{
				LookChangeItem_SendObject data = new LookChangeItem_SendObject
				{
					lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][3],
					who = who
				};
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupIsBuySpecialItemObj, CallbackSpecialItem, data, false, null);
			}
			else
			{
				InitData(true);
			}
			break;
		}
	}

	/// <summary>
	/// YES loads the YES file and refreshes every slot with Who(who). Any other response loads the
	/// NO file.
	/// </summary>
	private void CallbackSpecialItem(PopupRespond respond, object data)
	{
		if (respond == PopupRespond.YES)
		{
			InitData(true);
			for (int i = 0; i < characterPos.Length; i++)
			{
				characterPos[i].Who(who);
			}
		}
		else
		{
			InitData(true, StoryChoiceType.CHOICE02);
		}
	}

	private IEnumerator SpecialExitStory()
	{
		yield return new WaitForSeconds(2f);
		EndStory();
	}

	private void CallbackPartyEnter(PopupRespond respond, object data)
	{
		// Any response other than YES counts as CHOICE02, which loads the NO file.
		StoryChoiceType choiceType = StoryChoiceType.CHOICE02;
		if (respond == PopupRespond.YES)
		{
			choiceType = StoryChoiceType.CHOICE01;
		}
		InitData(true, choiceType);
		for (int i = 0; i < characterPos.Length; i++)
		{
			characterPos[i].Who(who);
		}
		// InitData already turned the box on; this repeats it.
		ActiveStoryBox(true);
	}

	/// <summary>
	/// The final row gets FULL and other rows NORMAL, because storyIdx already points past the
	/// current row.
	/// </summary>
	private void SetCutImage(GameObject _cutObj, StoryAction _action, string _imageName)
	{
		if (!_cutObj.activeSelf)
		{
			ActiveStoryBox(false, true);
			_cutObj.SetActive(true);
		}
		// The final line of a file gets cut state FULL, others NORMAL; e.g. with 10 lines, the entry read
		// as index 9 leaves storyIdx at 10 and yields FULL.
		CutState cutState = (storyIdx < storyData.Count) ? CutState.NORMAL : CutState.FULL;
		CutManager cutManager = _cutObj.GetComponent<CutManager>();
		// Re-applies only when the image or state changed, so repeated rows keep the same cut
		// untouched.
		if (cutManager.currentImageName != _imageName || cutManager.cutState != cutState)
		{
			cutManager.SetValue(_action, _imageName, cutState);
		}
	}

	/// <summary>
	/// Adds the point to the happy or sad total first. A choice on the last row leads to a
	/// follow-up file only if that row has a CHARGECHOICE action; otherwise the story ends. On
	/// other rows it shows the next row and saves the position with the choice.
	/// </summary>
	public void ChoiceEnd(int _point, bool isSadPoint, StoryChoiceType choiceType)
	{
		if (!isSadPoint)
		{
			Singleton<SaveData>.Instance.characterdata[who].happyPoint += _point;
		}
		else
		{
			Singleton<SaveData>.Instance.characterdata[who].sadPoint += _point;
		}
		if (storyIdx >= storyData.Count)
		{
			if (IsExistNextStory())
			{
				InitData(true, choiceType);
				isNotFirstStoryFile = true;
			}
			else
			{
				Debug.LogError("과금 관련된 다음 파일이 없음!!");
				EndStory();
			}
		}
		else
		{
			GetData();
			SetCurrentStoredStory(choiceType);
		}
		isPassChoice = true;
	}

	private void SetCurrentStoredStory(StoryChoiceType choiceType = StoryChoiceType.CHOICE01)
	{
		// Stores the file, day, choice, next row index, music and background that SetOldData
		// restores.
		Singleton<SaveData>.Instance.characterdata[who].SetCurrentStoredStory(fileName, day, (int)choiceType, storyIdx, bgm, bgImgName);
	}

	/// <summary>
	/// PROLOGUE only sets the watched flag. ENDING also records the ending name, and every
	/// non-prologue story records the day as finished.
	/// </summary>
	private void EndStory()
	{
		if (isEnd)
		{
			return;
		}
		isEnd = true;
		if (storyType != StoryType.PROLOGUE)
		{
			if (storyType == StoryType.ENDING)
			{
				Singleton<SaveData>.Instance.characterdata[who].AddIsWatchEnding(endingType.ToString());
			}
			Singleton<SaveData>.Instance.characterdata[who].AddListMetDay(day, storyType, endingType, fileName, who, true, isChargeFile);
		}
		else
		{
			Singleton<SaveData>.Instance.isWatchedPrologue = true;
		}
		SceneList nextScene_Story = GetNextScene_Story();
		BCSceneManager.ACTION action = BCSceneManager.ACTION.ACTION_NONE;
		// Pops back to the scene if it is already in the stack; otherwise replaces the current
		// scene.
		action = ((!BCSceneManager.Instance.IsContainsScene(nextScene_Story.ToString())) ? BCSceneManager.ACTION.ACTION_REPLACE : BCSceneManager.ACTION.ACTION_POPFORNAME);
		BCSceneManager.Instance.Action(action, nextScene_Story.ToString(), null);
	}

	private bool IsExistNextStory()
	{
		bool result = false;
		if (currentData.action1 == StoryAction.CHARGECHOICE || currentData.action2 == StoryAction.CHARGECHOICE)
		{
			result = true;
		}
		return result;
	}

	private void SetFilePath(StoryChoiceType choiceType = StoryChoiceType.CHOICE01, bool isNext = false)
	{
		string newFileName = string.Empty;
		// PROLOGUE always loads "prologue". Otherwise a follow-up appends YES or NO to the current
		// name, and a fresh load builds the name from the current state.
		newFileName = ((storyType == StoryType.PROLOGUE) ? "prologue" : (isNext ? GetNextFileName(choiceType) : GetFileName()));
		SetFilePath(newFileName);
	}

	private void SetFilePath(string _fileName)
	{
		fileName = _fileName;
		string path = $"{Singleton<Strings>.Instance.baseXmlPath}/{_fileName}";
		// Any name containing "YES" marks a charge file, including names resumed from a save.
		if (fileName.Contains("YES"))
		{
			isChargeFile = true;
		}
		storyData = XmlParser.Read<StoryData>(path, false, false);
	}

	/// <summary>
	/// For example, INTRODUCE gives "{who}_0". PARTY1 on day 5 gives "{who}_5YES" or "{who}_5NO"
	/// depending on look item 1. PARTY2 adds YES only when wearItemData is 2, ENDING adds the
	/// ending name, and other types give "{who}_{day}".
	/// </summary>
	private string GetFileName()
	{
		string text = $"{who}_";
		if (storyType == StoryType.INTRODUCE)
		{
			text = $"{text}{0}";
		}
		else
		{
			text = $"{text}{day}";
			string text2 = string.Empty;
			switch (storyType)
			{
			case StoryType.PARTY1:
				text2 = ((!Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, 1)) ? "NO" : "YES");
				break;
			case StoryType.PARTY2:
				if (Singleton<SaveData>.Instance.characterdata[who].wearItemData == 2)
				{
					text2 = "YES";
				}
				break;
			case StoryType.ENDING:
				text2 = endingType.ToString();
				break;
			}
			text = $"{text}{text2}";
		}
		return text;
	}

	/// <summary>
	/// CHOICE01 appends YES and anything else NO. Switching twice chains the suffixes, for example
	/// "A_5" becomes "A_5YES" and then "A_5YESNO".
	/// </summary>
	public string GetNextFileName(StoryChoiceType _choiceType)
	{
		string suffix = "NO";
		if (_choiceType == StoryChoiceType.CHOICE01)
		{
			suffix = "YES";
		}
		return $"{fileName}{suffix}";
	}

	private SceneList GetNextScene_Story()
	{
		// Day stories default to Choice. If Collection is in the stack it wins. INTRODUCE saves
		// its scene data even in that case, while day stories save theirs only outside Collection.
		SceneList sceneList = SceneList.Choice;
		switch (storyType)
		{
		case StoryType.INTRODUCE:
			sceneList = SceneList.RoomNight;
			Singleton<SaveData>.Instance.characterdata[who].ChangeSceneData(false, true, false, false);
			break;
		case StoryType.ENDING:
			sceneList = SceneList.Main;
			break;
		case StoryType.PROLOGUE:
			sceneList = SceneList.Choice;
			break;
		}
		if (BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
		{
			sceneList = SceneList.Collection;
		}
		else if (storyType != StoryType.ENDING && storyType != StoryType.INTRODUCE && storyType != StoryType.PROLOGUE)
		{
			Singleton<SaveData>.Instance.characterdata[who].ChangeSceneData(true, false, false, false);
		}
		return sceneList;
	}

	/// <summary>
	/// Walks forward from storyIdx while skipping is allowed, carrying the last non-blank music and
	/// background, then applies them once. GetData shows the row where the walk stopped. With 10
	/// rows and no blockers, starting at index 2, it stops at index 9 and shows the final row.
	/// storyIdx must be below Count on entry.
	/// </summary>
	public void FastFoward()
	{
		ActiveStoryBox(false, true);
		string lastBgm = bgm;
		string lastBgImg = bgImgName;
		currentData = storyData[storyIdx];
		lastBgm = SetValueOfSkip(currentData.bgm, lastBgm);
		lastBgImg = SetValueOfSkip(currentData.bgImg, lastBgImg);
		if (CheckSkipCondition(true))
		{
			do
			{
				currentData = storyData[++storyIdx];
				lastBgm = SetValueOfSkip(currentData.bgm, lastBgm);
				lastBgImg = SetValueOfSkip(currentData.bgImg, lastBgImg);
			}
			while (CheckSkipCondition(true));
		}
		SetBgm(lastBgm);
		SetBgImg(lastBgImg);
		ActiveStoryBox(true);
		GetData();
	}

	/// <summary>
	/// Same rule as SetBgm: null or blank keeps the current value, and anything else is trimmed.
	/// </summary>
	private string SetValueOfSkip(string value, string currentValue)
	{
		string result = currentValue;
		if (value != null)
		{
			value = value.Trim();
			if (value != string.Empty)
			{
				result = value;
			}
		}
		return result;
	}

	/// <summary>
	/// Blocks on a choice row, when storyIdx is at or past the second-to-last index, or when either
	/// action is PARTYENTER or CHECKCLOTHES.
	/// </summary>
	private bool CheckSkipCondition(bool _isSkiping)
	{
		bool result = true;
		if (currentData.choice1 != null)
		{
			result = false;
		}
		if (storyIdx >= storyData.Count - 1)
		{
			result = false;
		}
		if (!CheckSkipActionCondition(currentData.action1))
		{
			result = false;
		}
		if (!CheckSkipActionCondition(currentData.action2))
		{
			result = false;
		}
		return result;
	}

	private bool CheckSkipActionCondition(StoryAction action)
	{
		bool result = true;
		switch (action)
		{
		case StoryAction.PARTYENTER:
		case StoryAction.CHECKCLOTHES:
			result = false;
			break;
		}
		return result;
	}

	private void CallbackArrivalAlarm(bool isActiveBt, bool isActiveObj = true, bool isNextData = false)
	{
		// A row with no text that is the last or second-to-last row advances at once. Otherwise
		// the box is restored with the flags given.
		if (currentData.ment == null && storyIdx >= storyData.Count - 1)
		{
			GetData();
		}
		else
		{
			ActiveStoryBox(isActiveBt, isActiveObj, isNextData);
		}
	}

	public void ActiveStoryBox(bool isActiveBt, bool isActiveObj = true, bool isNextData = false)
	{
		// The object is toggled only on change. The button state is always set, and isNextData
		// advances to the next row.
		if (storyBoxObj.activeSelf != isActiveObj)
		{
			storyBoxObj.SetActive(isActiveObj);
		}
		storyboxManager.ActiveBtStoryBox(isActiveBt);
		if (isNextData)
		{
			GetData();
		}
	}
}
