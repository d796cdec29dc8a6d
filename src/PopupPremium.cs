/*
 * Shows a check mark tied to a per-type "view today" flag in SaveData. Enabling refreshes the
 * mark, and clicking toggles the flag and refreshes it.
 */
using UnityEngine;

public class PopupPremium : BCLayer
{
	public PopupPremiumType popupPremiumType;
	public GameObject checkObj;

	void OnEnable()
	{
		SetViewCheck();
	}

	void SetViewCheck()
	{
		checkObj.SetActive(Singleton<SaveData>.Instance.IsNViewToday(popupPremiumType));
	}

	public void OnClickBtNView()
	{
		if(!Singleton<SaveData>.Instance.IsNViewToday(popupPremiumType))
		{
			Singleton<SaveData>.Instance.AddIsNViewToday(popupPremiumType);
		}
		else
		{
			Singleton<SaveData>.Instance.RemoveIsNViewToday(popupPremiumType);
		}
		SetViewCheck();
	}
}
