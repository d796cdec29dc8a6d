/*
 * Closing this popup by any path grants the attendance reward, records the current time as the
 * attendance time and shows a toast.
 */
using UnityEngine;

public class PopupAttendManager : BCLayer {

	public void OnClickBtOk () {
		EndLayer (PopupRespond.YES);
	}

	/// <summary>
	/// The reward is given whatever respond value is passed, including the default CANCEL.
	/// </summary>
	public override void EndLayer (PopupRespond respond = PopupRespond.CANCEL) {
		Singleton<SaveData>.Instance.money += BaseSingleton.attendReward;
		Singleton<SaveData>.Instance.attendTime = Singleton<TimeManager>.Instance.Now;
		Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage (string.Format (Localization.Get ("text91"), BaseSingleton.attendReward), 3f);
		base.EndLayer (respond);
	}
}
