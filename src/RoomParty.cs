/*
 * Runs the party invitation scene: it shows a card for the current party type, enables joining
 * after two seconds, and on join reveals a cover with particles before switching to Story. The
 * party type comes from the current day's story type. For the pajama party, joining first checks
 * ownership of look-change item 1 and loops through the buy, not-enough-money and skip-warning
 * popups until the player buys or confirms skipping.
 */
using UnityEngine;
using System.Collections;

public class RoomParty : BCScene 
{
	public PopupManager_RoomParty popupManager;

	public CharacterList who;
	public CharacterType characterData;
	public StoryType storyType;

	/// <summary>
	/// These arrays and particlePrefab are indexed by (int)partyType, so their order must follow
	/// PartyType.
	/// </summary>
	string[] coverBgName = new string[2] {"p19_bg", "p20_bg"};
	string[] coverTitleBgName = new string[2] {"p19_title", "p20_title"};
	/// <summary>
	/// Localization.Get runs in the field initializer when the component is created, so the titles
	/// use the language active at that time.
	/// </summary>
	string[] stringTitle = new string[2] {Localization.Get("text245"), Localization.Get("text246")};
	Color[] colorOfStringTitle = new Color[2] {new Color (196.0f/255, 108.0f/255, 174.0f/255), new Color (1, 1, 1)};

	PartyType partyType;
	public GameObject spriteSignObj;
	public GameObject coverObj;
	public TweenAlpha btSingAlpha;
	public UIButton btJoin;
	public GameObject[] particlePrefab;

	public UI2DSprite spriteCoverBg;
	public UI2DSprite spriteCoverTitleBg;
	public UILabel labelTitleName;

	LookChangeSetData lookChangeSetData;

	public UI2DSprite spriteBg;


    //이미지 관련
    public UI2DSprite signImage;
    string signImageName = "p18_sign_edit";

	void Start () {
        
		// The join button stays disabled until ActiveBtJoin runs two seconds later through Invoke.
		btJoin.isEnabled = false;
		SetActiveObj(spriteSignObj, false);
		SetActiveObj(coverObj, false);


		who = Singleton<SaveData>.Instance.who;
		characterData = Singleton<SaveData>.Instance.characterdata[who];

		// Set Background
		Sprite sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle ("bg_2");
		if (sprite != null) spriteBg.sprite2D = sprite;

		SetStoryType ();
		SetCover ();
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_room2", SettingSoundType.BGM);
		Singleton<BaseSingleton>.Instance.SoundPlay("letter_open", SettingSoundType.EFFECT);
		Invoke ("ActiveBtJoin", 2.0f);

        signImage.sprite2D = Resources.Load<Sprite>(string.Format("Image/MyRoom/Party/{0}", signImageName));
	}

	void SetStoryType()
	{
		storyType = Singleton<BaseSingleton>.Instance.GetStoryType (characterData.GetSceneData ().day, who);

		// Story types other than PARTY1 and PARTY2 leave partyType at its default value.
		switch (storyType) {
		case StoryType.PARTY1:
			partyType = PartyType.PAJAMA;
			break;
		case StoryType.PARTY2: 
			partyType = PartyType.FULLMOON;
			break;
		}
	}

	void SetCover()
	{
		int i = (int)partyType;

		Sprite sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle (coverBgName[i]);
		if (sprite != null) spriteCoverBg.sprite2D = sprite;

		sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle (coverTitleBgName[i]);
		if (sprite != null) spriteCoverTitleBg.sprite2D = sprite;

		labelTitleName.text = stringTitle [i];
		labelTitleName.color = colorOfStringTitle [i];
	}

	void ActiveBtJoin()
	{
		btJoin.isEnabled = true;
	}

	public void OnClickBtJoin()
	{
		spriteSignObj.SetActive (true);
		btSingAlpha.enabled = false;

		// Disabling the button keeps repeated clicks from starting the flow twice.
		btJoin.isEnabled = false;
		JudgeNextState ();

		Singleton<BaseSingleton>.Instance.SoundPlay ("se_11", SettingSoundType.EFFECT);
	}

	void JudgeNextState()
	{
		// The pajama party waits 1.5 s and then checks the item; other parties show the cover
		// after 2 s.
		if (partyType == PartyType.PAJAMA) {
			Invoke ("CheckGetClothes_PajamaParty", 1.5f);
		} else {
			StartCoroutine (ActiveCover (2.0f));
		}
	}

	/// <summary>
	/// Waits time seconds, shows the cover with particles, then changes scene 3.5 s later. Callers
	/// pass between 0 and 3 seconds.
	/// </summary>
	IEnumerator ActiveCover(float time)
	{
		yield return new WaitForSeconds (time);
		SetActiveObj (coverObj, true);
		CreateParticleOnCover ();
		Invoke("ChangeScene", 3.5f);
	}

	void SetActiveObj(GameObject obj, bool isActive)
	{
		if (obj.activeSelf != isActive) obj.SetActive (isActive);
	}

	void ChangeScene()
	{
		// Runs before the scene switch, so wearItemData is set before Story loads.
		CheckSetClothes_PajamaParty ();
		characterData.ChangeSceneData (false, true, true, true);
		BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Story.ToString (), Singleton<BaseSingleton>.Instance.GetStorySendData (who, characterData.GetSceneData ().day, EndingType.NONE));
	}

	void CheckSetClothes_PajamaParty()
	{
		// Only for PARTY1: if item 1 is owned but not worn, it is put on and a toast names it. If
		// it is already worn, nothing is shown.
		if (storyType == StoryType.PARTY1) {
			Debug.Log ("현재 착용 : " + characterData.wearItemData + ", 파자마 : " + 1);
			if (Singleton<BaseSingleton>.Instance.isBuyLookChangeItem (who, 1)
				&& characterData.wearItemData != 1) {
				characterData.wearItemData = 1;
				OpenPopupPajamaClotes ();
			}
		}
	}

	void OpenPopupPajamaClotes()
	{
		LookChangeSetData looksetdata = Singleton<GetXmlData>.Instance.dicLookChangeSetData [who][1];
		string message = string.Format (Localization.Get ("text105"), looksetdata.name);
		Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage (message, 5.0f);
	}

	void CheckGetClothes_PajamaParty()
	{
		lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who] [1];
		// If the item is already owned, the offer is skipped and the cover shows after 3 s.
		if (!Singleton<BaseSingleton>.Instance.isBuyLookChangeItem (who, 1)) {
			LookChangeItem_SendObject sendobj = new LookChangeItem_SendObject ();
			sendobj.lookChangeSetData = lookChangeSetData;
			sendobj.who = who;
			popupManager.OpenPopup (popupManager.popupRoomPartyIsBuyItemObj, CallbackPopupIsBuyItem, sendobj);
		} else {
			StartCoroutine (ActiveCover (3.0f));
		}
	}

	void CallbackPopupIsBuyItem (PopupRespond respond, object obj)
	{
		if (respond == PopupRespond.YES) {
			
			//가격이 충분할 경우
			if(Singleton<BaseSingleton>.Instance.IsEnoughMoney(lookChangeSetData.price, false))
			{
				Singleton<SaveData>.Instance.characterdata [who].ChangeItemData (1);
				Singleton<SaveData>.Instance.money -= lookChangeSetData.price;

                LookChangeItem_SendObject sendobj = new LookChangeItem_SendObject ();
                sendobj.lookChangeSetData = lookChangeSetData;
                sendobj.who = who;

                Singleton<BaseSingleton>.Instance.popupManager.OpenPopup (Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem, BuyItem, sendobj, true);

			}
			else
			{
				// Without enough money, closing the shortage popup leads back to the item offer.
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup (Singleton<BaseSingleton>.Instance.popupManager.popupLeakMoneyObj, CallBackLeakMoney);
			}

		}
		else if (respond == PopupRespond.NO) {
			WarnSendData sendobj = new WarnSendData ();
			sendobj.description = Localization.Get ("text20");
			sendobj.tip = Localization.Get ("text21");
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup (Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallbackWarn, sendobj);
		}
	}

	void CallbackWarn(PopupRespond respond, object obj)
	{
		if (respond == PopupRespond.YES) {
			StartCoroutine (ActiveCover (0.0f));
		} else {
			CheckGetClothes_PajamaParty ();
		}
	}

	void CallBackLeakMoney(PopupRespond respond, object obj)
	{
		CheckGetClothes_PajamaParty ();
	}

	/// <summary>
	/// Ignores the response, so any close of the purchase popup shows the cover immediately.
	/// </summary>
	void BuyItem(PopupRespond respond, object obj)
	{
		StartCoroutine (ActiveCover (0.0f));
	}

	void CreateParticleOnCover()
	{
		GameObject particle = Instantiate (particlePrefab [(int)partyType]);
		// Parents the particle under the cover, then sets its scale and position in the cover's
		// local space.
		particle.transform.parent = coverObj.transform;
		particle.transform.localScale = new Vector2 (500, 570);
		particle.transform.localPosition = new Vector2 (-9.0f, 28.0f);
	}
}
