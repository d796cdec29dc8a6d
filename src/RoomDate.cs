/*
 * Date-invitation scene. Start reads the current character and day from SaveData, resolves the
 * story type, sets the background and labels, and plays the intro animation and music. After one
 * second it shows the message-arrival object, and confirming that reveals the invitation.
 * Accepting may dress the character in set 3 for a special date, updates scene data and replaces
 * this scene with Story. Declining opens a warning popup that, on YES, skips to the Choice scene.
 */
using UnityEngine;

public class RoomDate : BCScene
{
	public GameObject MessageArrivalObj;

	public GameObject MessageObj;

	public Animation ani;

	public CharacterList who;

	public CharacterType characterData;

	public UILabel labelTime;

	public UILabel labelAmPm;

	public UILabel labelDay;

	public UILabel labelMent;

	public UILabel labelName;

	public UILabel labelDescription;

	public UI2DSprite spriteIcon;

	public int day;

	private StoryType storyType;

	public UI2DSprite spriteBg;

	private void Start()
	{
		who = Singleton<SaveData>.Instance.who;
		characterData = Singleton<SaveData>.Instance.characterdata[who];
		day = characterData.GetSceneData().day;
		storyType = Singleton<BaseSingleton>.Instance.GetStoryType(day, who);
		// The bundled background is applied only when it is found; otherwise spriteBg keeps the
		// sprite it already has.
		Sprite imageFromBundle = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_2");
		if (imageFromBundle != null)
		{
			spriteBg.sprite2D = imageFromBundle;
		}
		Init();
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_room2", SettingSoundType.BGM, false);
		// Invoked by name, so the string must match ActiveMessageArrivalObj or the arrival message
		// never appears.
		Invoke("ActiveMessageArrivalObj", 1f);
	}

	private void Init()
	{
		SetActive(MessageArrivalObj, false);
		SetActive(MessageObj, false);
		SetDay();
		ani.Play();
	}

	private void ActiveMessageArrivalObj()
	{
		SetActive(MessageArrivalObj, true);
	}

	public void OnClickBtArrivalOk()
	{
		SetActive(MessageObj, true);
		SetActive(MessageArrivalObj, false);
	}

	private void SetActive(GameObject _obj, bool isActive)
	{
		if (_obj.activeSelf != isActive)
		{
			_obj.SetActive(isActive);
		}
	}

	public void OnClickMessageBtYes()
	{
		// Runs before the scene data changes and the scene is replaced, using the storyType
		// resolved in Start.
		CheckSetClothes_SpecialDate();
		characterData.ChangeSceneData(false, true, true, true);
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Story.ToString(), Singleton<BaseSingleton>.Instance.GetStorySendData(who, day, EndingType.NONE));
	}

	private void CheckSetClothes_SpecialDate()
	{
		// Set 3 is put on only for SPECIALDATE, only if this character has bought set 3, and only
		// if it is not already worn; when any test fails, no toast is shown.
		if (storyType == StoryType.SPECIALDATE && Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, 3) && characterData.wearItemData != 3)
		{
			characterData.wearItemData = 3;
			OpenPopupSpecialClothes();
		}
	}

	private void OpenPopupSpecialClothes()
	{
		// Set 3's name fills the placeholder of text32 for a five-second toast.
		LookChangeSetData lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][3];
		string message = string.Format(Localization.Get("text32"), lookChangeSetData.name);
		Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(message, 5f);
	}

	public void OnClickMessageBtNo()
	{
		WarnSendData warnSendData = new WarnSendData();
		warnSendData.description = Localization.Get("text18");
		warnSendData.tip = Localization.Get("text19");
		// The answer returns through CallBackPopupMessageSkip, where only YES skips the date and
		// any other answer leaves the scene as it is.
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallBackPopupMessageSkip, warnSendData, false, null);
	}

	private void CallBackPopupMessageSkip(PopupRespond respond, object data)
	{
		if (respond == PopupRespond.YES)
		{
			DateSkip();
		}
	}

	private void DateSkip()
	{
		// Uses the flag pattern (true, false, false, false), the reverse of OnClickMessageBtYes,
		// and goes to Choice with no send data.
		characterData.ChangeSceneData(true, false, false, false);
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Choice.ToString(), null);
	}

	private void SetDay()
	{
		DateMessage dateMessage = Singleton<GetXmlData>.Instance.listDateMessage[(int)who];
		string timeText = string.Empty;
		string amPmText = string.Empty;
		string dateText = string.Empty;
		string mentText = string.Empty;
		// Only DATE1, DATE2 and SPECIALDATE fill these texts, each from its own numbered fields,
		// with text282 formatted as month, day and weekday in that order. For any other story
		// type, the four labels get empty strings.
		switch (storyType)
		{
		case StoryType.DATE1:
			timeText = dateMessage.time1;
			amPmText = dateMessage.AmPm1;
			dateText = string.Format(Localization.Get("text282"), dateMessage.month1, dateMessage.day1, dateMessage.dayOfWeek1);
			mentText = dateMessage.ment1;
			break;
		case StoryType.DATE2:
			timeText = dateMessage.time2;
			amPmText = dateMessage.AmPm2;
			dateText = string.Format(Localization.Get("text282"), dateMessage.month2, dateMessage.day2, dateMessage.dayOfWeek2);
			mentText = dateMessage.ment2;
			break;
		case StoryType.SPECIALDATE:
			timeText = dateMessage.time3;
			amPmText = dateMessage.AmPm3;
			dateText = string.Format(Localization.Get("text282"), dateMessage.month3, dateMessage.day3, dateMessage.dayOfWeek3);
			mentText = dateMessage.ment3;
			break;
		}
		labelTime.text = timeText;
		labelAmPm.text = amPmText;
		labelDay.text = dateText;
		labelMent.text = mentText;
		// BoyNames and BoyNamesAndString are indexed by the integer value of who, as
		// listDateMessage is above.
		labelDescription.text = string.Format(Localization.Get("text141"), Singleton<Strings>.Instance.BoyNames[(int)who], Singleton<Strings>.Instance.BoyNamesAndString[(int)who]);
		labelName.text = Singleton<Strings>.Instance.BoyNames[(int)who];
		// The path puts who as a number after a literal 0, so who = 2 loads img_c_02, while a
		// value of 10 or more would give three digits.
		spriteIcon.sprite2D = Resources.Load<Sprite>($"Image/Common/CharacterIcon/img_c_0{(int)who}");
	}
}
