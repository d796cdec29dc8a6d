/*
 * The Yes button opens the charge popup and then closes this layer with YES.
 */
using UnityEngine;

public class PopupLeakMoney : BCLayer
{
	public void OnClickBtYes()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChargeObj, null, null);
		
		EndLayer(PopupRespond.YES);
	}
}
