/*
 * Shows the same purchase confirmation as the look-change popup, but with no description and no
 * already-bought check. EndLayer is overridden, so any close that does not go through the buttons
 * ends up in OnClickBtNo and reports NO.
 */
using UnityEngine;

public class PopupRoomPartyIsBuyItem : BCLayer
{
    LookChangeSetData lookChangeSetData;
    CharacterList who;

    public UILabel labelItemName;
    public UI2DSprite itemImage;
    public UILabel labelHappyPoint;
    public UILabel labelMembershipPoint;
    public UILabel labelItemPrice;

    public override void StartLayer()
    {
        base.StartLayer();

        LookChangeItem_SendObject sendObj = (LookChangeItem_SendObject)data;
        lookChangeSetData = sendObj.lookChangeSetData;
        who = sendObj.who;
        
        SetUI();
    }

    void SetUI()
    {
        labelItemName.text = lookChangeSetData.name;

        Sprite iconSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(lookChangeSetData.iconImageName);
        if (iconSprite != null)
        {
            itemImage.sprite2D = iconSprite;
        }
            
        labelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);
        labelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);
        labelItemPrice.text = lookChangeSetData.price.ToString();
	}

    public void OnClickBtNo()
    {
        // base.EndLayer is called directly because the overridden EndLayer calls back into this
        // method and would recurse without end.
        base.EndLayer(PopupRespond.NO);
    }

    public void OnClickBtYes()
    {
        base.EndLayer(PopupRespond.YES);
    }

    /// <summary>
    /// The respond argument is ignored, so this path always reports NO.
    /// </summary>
    public override void EndLayer(PopupRespond respond = PopupRespond.CANCEL )
    {
        OnClickBtNo();
    }
}
