using UnityEngine;

/**
 * @brief   Room_party에서의 Popup들을 관리
 */
public class PopupManager_RoomParty : PopupManager {

	/// <summary>
	/// Popup prefab for confirming an item purchase in the party room.
	/// </summary>
	public GameObject popupRoomPartyIsBuyItemObj;
}
