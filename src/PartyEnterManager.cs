using UnityEngine;
using System.Collections;

/// <summary>
/// 파티입장 씨네마틱
/// </summary>
public class PartyEnterManager : MonoBehaviour {
	/// <summary>
	/// Called once when the scene ends; SetValue must set it before TONO or TOYES.
	/// </summary>
	private PopupManager.CALLBACK callback = null;
	/// <summary>
	/// 캐릭터
	/// </summary>
	public CharacterList who;
	/// <summary>
	/// 캐릭터 이미지
	/// </summary>
	public UI2DSprite spriteCharacter;
	/// <summary>
	/// 상황 값
	/// </summary>
	public PartyEnterState PES;
	/// <summary>
	/// 선택지
	/// </summary>
	public PartyEnterChoice partyEnterChoice;
	/// <summary>
	/// 메세지창
	/// </summary>
	public PartyEnterMessageBox partyEnterMessageBox;
	/// <summary>
	/// 앞뒤 입구 문
	/// </summary>
	public GameObject EnterObj;
	/// <summary>
	/// 말풍선
	/// </summary>
	public GameObject StringObj;
	/// <summary>
	/// 선택지
	/// </summary>
	public GameObject ChoiceObj;
	/// <summary>
	/// 메세지창
	/// </summary>
	public GameObject MessageBoxObj;
	/// <summary>
	/// 경비원 대사
	/// </summary>
	public UILabel labelGuardTalk;

	/// <summary>
	/// Cached in SetValue; the price charged in CallbackIsBuyItem comes from here.
	/// </summary>
	LookChangeSetData lookChangeSetData;
	public UI2DSprite spriteBg;

	void Start () {
        var bg = Singleton<BaseSingleton>.Instance.GetImageFromBundle("p21_bg");
        if (bg != null)
            spriteBg.sprite2D = bg;

        var sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(CharacterList.SIL_GUARD.ToString());
        if (sprite != null) 
			spriteCharacter.sprite2D = sprite;
    }

	//캐릭터 정보 대입 함수
	public void SetValue (CharacterList _who, PopupManager.CALLBACK _callback) {
		// Must be called before any ChangeState, since the states read who and lookChangeSetData.
		who = _who;
		callback = _callback;
		//캐릭터 파티입장 경비원 상황 넘버
		lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData [who] [2];

		ChangeState (PartyEnterState.ENTER);
	}

	//경비 상황 변경
	public void ChangeState (PartyEnterState _changeState) {
		// A player who already holds item 2 skips the block and is offered to use it.
		if (_changeState == PartyEnterState.BLOCK) {		
			if (Singleton<SaveData>.Instance.characterdata[who].IsBuyItemData (2))
				_changeState = PartyEnterState.ADVICEME;
		}
		PES = _changeState;
		SetState ();
	}

	//변경된 상황값으로 레이아웃 설정
	void SetState () {
		switch (PES) {
		case PartyEnterState.ENTER:
			SetActive (EnterObj, true);
			SetActive (StringObj, false);
			SetActive (ChoiceObj, false);
			SetActive (MessageBoxObj, true);
			partyEnterMessageBox.SetValue (Localization.Get ("text191")); 
			break;
		case PartyEnterState.BLOCK:
			SetActive (EnterObj, false);
			SetActive (StringObj, true);
			labelGuardTalk.text = Localization.Get ("text186");//"허가받지 않은 인원은 출입금지입니다.";
			partyEnterMessageBox.SetValue (Localization.Get ("text191"));
			string[] _strBlock = {Localization.Get ("text188"),Localization.Get ("text189")};//{"어... 호... 허가받았어", "지금 허가받겠습니다"};
			SetActive (ChoiceObj, true);
			partyEnterChoice.SetValue (_strBlock);
			break;
		case PartyEnterState.ADVICEGUARD:
			labelGuardTalk.text = Localization.Get ("text190");//"허가를 받으셔야합니다. 점장에게 여쭤보세요";
			partyEnterMessageBox.SetValue (Localization.Get ("text191"));
			string[] _strAdviceguard = {Localization.Get ("text192"),Localization.Get ("text193")};//{"뇌물로 내가 들어갈게", "그냥 갈게"};
			SetActive (ChoiceObj, true);
			partyEnterChoice.SetValue (_strAdviceguard);
			break;
		// Choices hide while the buy popup is open; its answer returns to CallbackIsBuyItem.
		case PartyEnterState.POPUPITEM:
			//포맨권 구입 팝업 오픈
			SetActive (ChoiceObj, false);
			LookChangeItem_SendObject sendObjectForChaitem = new LookChangeItem_SendObject ();
			// Reads the same entry as lookChangeSetData, index 2.
			sendObjectForChaitem.lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData [who] [2];
			sendObjectForChaitem.who = who;
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup (
				Singleton<BaseSingleton>.Instance.popupManager.popupIsBuyPartyItem, new PopupManager.CALLBACK (CallbackIsBuyItem), sendObjectForChaitem);
			break;
		case PartyEnterState.ADVICEME:
			SetActive (EnterObj, false);
			SetActive (StringObj, true);
			labelGuardTalk.text = Localization.Get ("text186");//"허가받지 않은 인원은 출입금지입니다.";
			partyEnterMessageBox.SetValue (Localization.Get ("text194"));
			string[] _strAdviceme = {Localization.Get ("text195"), Localization.Get ("text196")};//{"여기 포맨권", "난 안들어가련다"};
			SetActive (ChoiceObj, true);
			partyEnterChoice.SetValue (_strAdviceme);
			break;
		case PartyEnterState.REFUSE:
			
			labelGuardTalk.text = Localization.Get ("text197");//"허가증이 없으시군요... 돌아가주세요";
			partyEnterMessageBox.SetValue (Localization.Get ("text191"));
			string[] _strRefuse = {Localization.Get ("text198"),Localization.Get ("text199")};//{"내가 들어갈거야", "어쩔 수 없지"};
			SetActive (ChoiceObj, true);
			partyEnterChoice.SetValue (_strRefuse);
			break;
		// TONO and TOYES run the closing lines and then end the scene.
		case PartyEnterState.TONO:
			StartCoroutine (InActivePartyEnter (PopupRespond.NO));
			break;
		case PartyEnterState.TOYES:
			StartCoroutine (InActivePartyEnter (PopupRespond.YES));
			break;
		}
	}

	//씨네마틱 제거 함수
	IEnumerator InActivePartyEnter (PopupRespond respond) {
		labelGuardTalk.text = Localization.Get ("text200");
		partyEnterMessageBox.SetValue (Localization.Get ("text201"));//"조금 후에 다시 올 예정입니다";
		SetActive (ChoiceObj, false);
		// Leaves the closing lines on screen for 2.5 seconds before the callback.
		yield return new WaitForSeconds (2.5f);
		callback.Invoke (respond, null);
		// Destroyed right after the callback, so each SetValue gives one answer at most.
		Destroy (this.gameObject);
	}

	//씨네마틱 버튼 클릭 함수
	public void OnClickBtEnter () {
		ChangeState (PartyEnterState.BLOCK);
	}

	//포맨권 구입 팝업 콜백
	void CallbackIsBuyItem (PopupRespond respond, object data) {
		if (respond == PopupRespond.YES) {
			//자금이 충분한지 확인
			if (Singleton<BaseSingleton>.Instance.IsEnoughMoney (lookChangeSetData.price, true)) {
				//충분하면 포맨권 사줌
				Singleton<SaveData>.Instance.characterdata [who].ChangeItemData (2);
				// Only the price is taken here; the IsEnoughMoney call also gets true, whose
				// effect is not shown.
				Singleton<SaveData>.Instance.money -= lookChangeSetData.price;
				//포맨권 사고 입장 팝업
				LookChangeItem_SendObject sendObjectForPopupBuyLookChangeItem = new LookChangeItem_SendObject ();
				sendObjectForPopupBuyLookChangeItem.lookChangeSetData = lookChangeSetData;
				sendObjectForPopupBuyLookChangeItem.who = who;
				//입장할 수 있는 포맨권 팝업 (멤버쉽 + 하트)
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup (
					Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem, new PopupManager.CALLBACK (CallbackBuyItem), sendObjectForPopupBuyLookChangeItem,true);
			} else {
				//부족하면 입장할 수 없으니 상황 변경
				ChangeState (PartyEnterState.ADVICEGUARD);
			}
		} else {
			//NO
			ChangeState (PartyEnterState.REFUSE);
		}
	}

	//포맨권 이용 이후 입장할 수 있는 포맨권 구입 후 팝업 콜백
	void CallbackBuyItem (PopupRespond respond, object data) {
		// Any answer, even a close, enters the party, because the item is already bought.
		ChangeState (PartyEnterState.TOYES);
	}

	// 액티브 설정 함수
	void SetActive (GameObject obj, bool isActive) {
		// Sets active only on a change, skipping redundant SetActive calls.
		if (obj.activeSelf != isActive)
			obj.SetActive (isActive);
	}
}
