using UnityEngine;

/// <summary>
/// Closing this popup by any path, including cancel, grants the 300 reward and stamps the
/// attendance time, since both happen in EndLayer.
/// </summary>
public class PopupAttendManager : BCLayer {

	public void OnClickBtOk () {
		EndLayer (PopupRespond.YES);
	}

	public override void EndLayer (PopupRespond respond = PopupRespond.CANCEL) {
		// The 300 here must match the 300 shown in the toast below.
		Singleton<SaveData>.Instance.money += 300;
		Singleton<SaveData>.Instance.attendTime = Singleton<TimeManager>.Instance.Now;
		Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage (string.Format (Localization.Get ("text91"), 300), 3f);
		base.EndLayer (respond);
	}
}
