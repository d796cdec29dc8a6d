using UnityEngine;

/**
 * @brief   Room_night에서의 Popup들을 관리
 */
public class PopupManager_RoomNight : PopupManager {

	/// <summary>
	/// Popup prefab for confirming an outfit purchase in the night room.
	/// </summary>
	public GameObject popupIsBuyLookChangeItem;
}
