/*
 * Drives one row of the outfit list for the room's character. Init binds the row to the set at its
 * index in RoomNight's list. SetValue redraws the price and worn marks from the saved character
 * data. A click on a bought set wears or removes it at once. A click on an unbought set opens the
 * buy popup, whose YES answer pays and then goes through the same Wear path.
 */
using UnityEngine;
using System;

/// <summary>
/// 옷 갈아입기 목록의 한 줄 (프리팹): 가격, 구매, 착용 상태.
/// </summary>
public class LookChangeItem : MonoBehaviour
{
	/// <summary>
	/// Raised only after a purchase has been paid for, not when a set the player already owns is
	/// worn.
	/// </summary>
	public static event Action Event_BuyLookChangeItem;

	public int index;

	public UILabel labelName;
	public UILabel labelPrice;
	public GameObject priceObj;
	public GameObject wearObj;
	public UI2DSprite iconImage;

	private RoomNight roomNight;
	private LookChangeSetData lookChangeSetData;

	/// <summary>
	/// This must run before SetValue or OnClick, because both read roomNight and the set data
	/// stored here.
	/// </summary>
	public void Init(int _index, RoomNight _roomNight)
	{
		index = _index;
		roomNight = _roomNight;
		lookChangeSetData = roomNight.listLookChangeSetData[index];
		labelName.text = lookChangeSetData.name;
		Sprite icon = Singleton<BaseSingleton>.Instance.GetImageFromBundle(lookChangeSetData.iconImageName);
		// If the bundle has no sprite by that name, the icon set on the prefab stays.
		if (icon != null)
		{
			iconImage.sprite2D = icon;
		}
		SetValue();
	}

	public void SetValue()
	{
		CharacterType characterData = Singleton<SaveData>.Instance.characterdata[roomNight.who];
		labelPrice.text = lookChangeSetData.price.ToString();
		// The price stays visible until the saved data records this index as bought.
		priceObj.SetActive(!characterData.IsBuyItemData(index));
		wearObj.SetActive(characterData.wearItemData == index);
	}

	public void OnClick()
	{
		CharacterType characterData = Singleton<SaveData>.Instance.characterdata[roomNight.who];
		if (characterData.IsBuyItemData(index))
		{
			Wear();
			return;
		}

		LookChangeItem_SendObject sendObj = new LookChangeItem_SendObject();
		sendObj.lookChangeSetData = lookChangeSetData;
		sendObj.who = roomNight.who;
		roomNight.popupManager.OpenPopup(roomNight.popupManager.popupIsBuyLookChangeItem, CallbackBuy, sendObj);
	}

	void CallbackBuy(PopupRespond respond, object obj)
	{
		// Money is checked and deducted here, before Wear, because Wear is the step that records
		// the purchase.
		if (respond == PopupRespond.YES && Singleton<BaseSingleton>.Instance.IsEnoughMoney(lookChangeSetData.price))
		{
			Singleton<SaveData>.Instance.money -= lookChangeSetData.price;
			Wear();
			if (Event_BuyLookChangeItem != null)
			{
				Event_BuyLookChangeItem();
			}
		}
	}

	/// <summary>
	/// 입거나 벗는다. 처음 입을 때 구매가 기록된다 (CharacterType.ChangeItemData).
	/// </summary>
	void Wear()
	{
		CharacterType characterData = Singleton<SaveData>.Instance.characterdata[roomNight.who];
		characterData.ChangeItemData(index);
		// The preview takes wearItemData as read back after ChangeItemData, not index, so it shows
		// whatever that call left worn.
		roomNight.character.SetLookPreview(characterData.wearItemData);
		// Refreshes every row, so the previously worn row loses its wear mark.
		roomNight.lookChangeItemManager.RefreshItemValue();
	}
}
