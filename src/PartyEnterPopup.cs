using UnityEngine;

/// <summary>
/// 파티입장에 사용된 포맨권 팝업
/// </summary>
public class PartyEnterPopup : BCLayer {
	LookChangeSetData lookChangeSetData;

	CharacterList who;

	/// <summary>
	/// 아이템 이름
	/// </summary>
	public UILabel labelItemName;
	/// <summary>
	/// 아이템 이미지
	/// </summary>
	public UI2DSprite itemImage;
	/// <summary>
	/// 하트 포인트
	/// </summary>
	public UILabel labelHappyPoint;
	/// <summary>
	/// 멤버쉽포인트
	/// </summary>
	public UILabel labelMembershipPoint;
	/// <summary>
	/// 아이템 설명
	/// </summary>
	public UILabel labelDescription;
	/// <summary>
	/// 구매가격
	/// </summary>
	public UILabel labelItemPrice;

	public override void StartLayer () {
		base.StartLayer ();
		// data must be a LookChangeItem_SendObject, or the cast throws InvalidCastException.
		LookChangeItem_SendObject _data = (LookChangeItem_SendObject)data;
		lookChangeSetData = _data.lookChangeSetData;
		who = _data.who;
		SetUI ();
	}

	//UI 설정
	void SetUI () {
		labelItemName.text = lookChangeSetData.name;
		var _image = Singleton<BaseSingleton>.Instance.GetImageFromBundle (lookChangeSetData.iconImageName);
		if (_image != null)
			itemImage.sprite2D = _image;
		// Points always show with a leading plus, even when zero.
		labelHappyPoint.text = string.Format ("+{0}", lookChangeSetData.happyPoint);
		labelMembershipPoint.text = string.Format ("+{0}", lookChangeSetData.membershipPoint);
		labelItemPrice.text = lookChangeSetData.price.ToString ();
	}

	//취소
	public void OnClickBtNo () {
		// The callback gets NO; PartyEnterManager turns that into REFUSE.
		base.EndLayer (PopupRespond.NO);
	}

	//구매
	public void OnClickBtYes () {
		// The callback gets YES; the money check happens in the callback, not here.
		base.EndLayer (PopupRespond.YES);
	}
}
