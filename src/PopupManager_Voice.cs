using UnityEngine;

/// <summary>
/// Adds the voice scene's two popup objects to the base manager.
/// </summary>
public class PopupManager_Voice : PopupManager
{
	//오디오 아이템 구매 팝업
	public GameObject popupIsBuyAudioItemObj;

	//비디오 광고 볼 것인지 묻는 팝업
	public GameObject popupIsWatchVideoObj;
}
