/*
 * Purchase popup for a character's look-change item. StartLayer reads the item data and character
 * from a LookChangeItem_SendObject, fills the labels and first shows the alarm view. OK switches
 * to the item view. No opens a warning popup, and this layer closes with NO only if that warning
 * answers YES. Yes charges for the character's entry at key 3, updates save data and opens a
 * bought-item popup whose callback closes this layer with YES.
 */
using UnityEngine;

public class PopupIsBuySpecialDateItem : BCLayer {

	private LookChangeSetData lookChangeSetData;
	private CharacterList who;

	/// <summary>
	/// Values double as indexes into viewObj: element 0 is the alarm view and element 1 the item
	/// view.
	/// </summary>
	private enum PopupSpecialDateItemState:int{
		ALARM = 0,
		ITEM = 1}

	/// <summary>
	/// Starting at ITEM means the SetView(ALARM) call in StartLayer sees a change and really
	/// switches views.
	/// </summary>
	private PopupSpecialDateItemState PSDS = PopupSpecialDateItemState.ITEM;

	public GameObject[] viewObj;

	public UI2DSprite spriteIcon;
	public UILabel labelItemName;
	public UI2DSprite itemImage;
	public UILabel labelHappyPoint;
	public UILabel labelMembershipPoint;
	public UILabel labelDescription;
	public UILabel labelItemPrice;


	public override void StartLayer(){

		base.StartLayer();

		LookChangeItem_SendObject sendObj = (LookChangeItem_SendObject)data;

		lookChangeSetData = sendObj.lookChangeSetData;
		who = sendObj.who;

		SetUI();

		SetView(PopupSpecialDateItemState.ALARM);

	}
	
	private void SetUI(){

		// The path appends the character's enum number after img_c_0, so a value of 2 loads
		// img_c_02.
		spriteIcon.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/CharacterIcon/img_c_0{0}", (int)who));
		labelItemName.text = lookChangeSetData.name;

		Sprite itemSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(lookChangeSetData.iconImageName);

		// A sprite missing from the bundle leaves the current image in place.
		if(itemSprite != null) itemImage.sprite2D = itemSprite;

		labelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);
		labelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);
		labelItemPrice.text = lookChangeSetData.price.ToString();

	}

	private void SetView(PopupSpecialDateItemState _changeState){

		if(PSDS != _changeState){
		
			PSDS = _changeState;

			for (int i = 0; i < viewObj.Length; i++) {

				if(viewObj[i].activeSelf)
					viewObj[i].SetActive(false);
			}
			
			viewObj[(int)PSDS].SetActive(true);	

			// The animation replays only when the view actually changes.
			ani.Play();
		}
	}

	public void OnClickOk(){

		SetView(PopupSpecialDateItemState.ITEM);
	}

	public void OnClickBtNo(){

		WarnSendData _SendData = new WarnSendData();
		_SendData.description = Localization.Get("text18");
		_SendData.tip = Localization.Get("text19");
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallbackSpecialItemExit, _SendData, false, null);
	}

	private void CallbackSpecialItemExit(PopupRespond respond, object data){

		if(respond == PopupRespond.YES){

			Exit();
		}
	}
	
	private void Exit(){
		EndLayer(PopupRespond.NO);		
	}

	public void OnClickBtYes(){

		// Item and price come from entry 3 of this character's look-change dictionary.
		LookChangeSetData lookChangeData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][3];

		if(Singleton<BaseSingleton>.Instance.IsEnoughMoney(lookChangeData.price, true)){

			Singleton<SaveData>.Instance.characterdata[who].ChangeItemData(3);

			// Money is deducted only after IsEnoughMoney succeeds; otherwise nothing changes here
			// and the popup stays open.
			Singleton<SaveData>.Instance.money -= lookChangeData.price;

			LookChangeItem_SendObject _SendObject = new LookChangeItem_SendObject();
			_SendObject.lookChangeSetData = lookChangeData;
			_SendObject.who = who;

			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem, BuyItem, _SendObject, false, null);

		}
	}

	private void BuyItem(PopupRespond respond, object data){

		EndLayer(PopupRespond.YES);
	}

}
