/*
 * Opens popups over whichever scene BCSceneManager reports as current at that moment. It also
 * shows toast messages: it creates one from a prefab, puts it at the toast depth, sets its text
 * and destroys it after the given number of seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Base 씬의 팝업 관리자: 팝업은 BCSceneManager 의 현재 씬 위에 쌓인다.
/// </summary>
public class PopupManager_Base : PopupManager
{
	public GameObject popupBuyLookChangeItem;
	public GameObject popupCardGuidObj;
	public GameObject popupCardObj;
	public GameObject popupChangeNameObj;
	public GameObject popupChargeObj;
	public GameObject popupCuponRewardObj;
	public GameObject popupIsBuyPartyItem;
	public GameObject popupIsBuySpecialItemObj;
	public GameObject popupLeakMoneyObj;
	public GameObject popupLevelUpMembership;
	public GameObject popupPremiumCoinObj;
	public GameObject popupPremiumPajamaObj;
	public GameObject popupWarnObj;

	/// <summary>토스트 메세지 프리팹 (UIPanel 과 자식 UILabel)</summary>
	public GameObject toastMessageObj;

	public override void OpenPopup(GameObject popupObj, CALLBACK callback = null, object data = null, bool isWaitLayer = false, BCScene _currentScene = null)
	{
		// The current scene is read again on every call, so a popup lands on the top scene even
		// after scene changes. The caller's _currentScene is still passed on to the base.
		currentScene = BCSceneManager.Instance.CurrentScene();
		base.OpenPopup(popupObj, callback, data, isWaitLayer, _currentScene);
	}

	public void CreateToastMessage(string msg, float seconds)
	{
		GameObject toast = CreatePopupPrefab(toastMessageObj);
		// The depth comes from BaseSingleton, so toasts stack against other panels by that shared
		// value.
		toast.GetComponent<UIPanel>().depth = Singleton<BaseSingleton>.Instance.depthOfToastMessage;
		toast.GetComponentInChildren<UILabel>().text = msg;
		// The timer coroutine runs on this manager, not on the toast.
		StartCoroutine(RemoveToastMessage(toast, seconds));
	}

	IEnumerator RemoveToastMessage(GameObject toast, float seconds)
	{
		// Measured in scaled time, so the wait stretches or stops with timeScale.
		yield return new WaitForSeconds(seconds);
		Destroy(toast);
	}
}
