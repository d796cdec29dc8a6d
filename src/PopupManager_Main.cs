/*
 * Popup manager subclass adding references to the settings, rename and coupon popup objects.
 */
using UnityEngine;

public class PopupManager_Main : PopupManager
{
	public GameObject PopupSettingObj;
	public GameObject PopupChangeNameObj;
    public GameObject PopupCupon;
}
