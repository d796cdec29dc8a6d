/*
 * Asks the user to confirm buying a look-change item for one character. StartLayer reads the item
 * data and the character from the layer's data, which is cast to LookChangeItem_SendObject, and
 * then fills the labels. Yes closes the popup with YES only while BaseSingleton reports the item
 * as not yet bought; otherwise a toast is shown and the popup stays open.
 */
using UnityEngine;

public class PopupIsBuyLookChangeItem : BCLayer
{
    LookChangeSetData lookChangeSetData;
    CharacterList who;

    public UILabel labelItemName;
    public UI2DSprite itemImage;
    public UILabel labelHappyPoint;
    public UILabel labelMembershipPoint;
    public UILabel labelDescription;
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
        // If the bundle lookup returns null, itemImage keeps whatever sprite it already had.
        if (iconSprite != null)
        {
            itemImage.sprite2D = iconSprite;
        }
            
        labelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);
        labelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);
        labelItemPrice.text = lookChangeSetData.price.ToString();
        // The character's name comes from BoyNames, indexed by the CharacterList enum value.
        labelDescription.text = string.Format(Localization.Get("text150"), Singleton<Strings>.Instance.BoyNames[(int)who], lookChangeSetData.name);
	}

    public void OnClickBtNo()
    {
        EndLayer(PopupRespond.NO);
    }

    public void OnClickBtYes()
    {
		if( !Singleton<BaseSingleton>.Instance.isBuyLookChangeItem( who, lookChangeSetData.id ))
		{
	        EndLayer(PopupRespond.YES);
		}else{
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage( Localization.Get( "text104" ), 3 );
		}
	}
}
