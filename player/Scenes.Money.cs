// The Base scene's shop and premium popups: rows, their buttons and the event address, as the scene file sets them.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void FinishBase(Base baseScript)
	{
		// The game ships for Android: purchases go to its Java payment view (recorded by the AndroidJavaObject stand-in).
		Application.platform = RuntimePlatform.Android;

		PopupManager_Base popups = baseScript.GetComponentInChildren<BaseSingleton>(true).popupManager;
		PopupCharge charge = popups.popupChargeObj.GetComponent<PopupCharge>();
		charge.chargeInAppLayouts = Trim(charge.chargeInAppLayouts, Enum.GetValues(typeof(ChargeInAppType)).Length);
		foreach (ChargeInAppLayout row in charge.chargeInAppLayouts)
		{
			row.chargeInAppType = (ChargeInAppType)Array.IndexOf(charge.chargeInAppLayouts, row);
			row.BtBuy.onClick.Add(() => charge.OnClickBtBuy(row));
		}
		charge.chargeEventLayouts = Trim(charge.chargeEventLayouts, Enum.GetValues(typeof(ChargeEventType)).Length);
		foreach (ChargeEventLayout row in charge.chargeEventLayouts)
		{
			row.btJoin.onClick.Add(() => charge.OnClickBtJoinEvent(row));
		}
		charge.urlEvent = new[] { "https://event.example/join" };
		charge.freeChargeLayoutVideo.btJoin.onClick.Add(charge.OnClickBtVideo);

		// The coin offer sells the two coin packages, the pajama offer the pajama set.
		popups.popupPremiumPajamaObj.GetComponent<PopupPremium>().popupPremiumType = PopupPremiumType.PAJAMA;
		PremiumButton(popups.popupPremiumCoinObj, PremiumType.BIGCOIN);
		PremiumButton(popups.popupPremiumCoinObj, PremiumType.SMALLCOIN);
		PremiumButton(popups.popupPremiumPajamaObj, PremiumType.PAJAMA);
	}

	static void PremiumButton(GameObject popup, PremiumType type)
	{
		Add<PremiumButtonManager>(Child(popup.transform, "bt" + type)).premiumType = type;
	}
}
