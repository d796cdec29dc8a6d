// Scene-file settings of the day's rooms: popup managers on their scene, popups the wiring can't
// name, the ending buttons with their ending and click.
using UnityEngine;

public static partial class Scenes
{
	static partial void FinishRoomNight(RoomNight scene)
	{
		scene.popupManager.currentScene = scene;
		Add<PopupIsBuyLookChangeItem>(scene.popupManager.popupIsBuyLookChangeItem);
		scene.popupManager.popupIsBuyLookChangeItem.SetActive(false);
	}

	static partial void FinishRoomParty(RoomParty scene)
	{
		scene.popupManager.currentScene = scene;
		Add<PopupRoomPartyIsBuyItem>(scene.popupManager.popupRoomPartyIsBuyItemObj);
		scene.popupManager.popupRoomPartyIsBuyItemObj.SetActive(false);
	}

	static partial void FinishSelEnding(SelEnding scene)
	{
		EndingType[] endings = { EndingType.SAD, EndingType.HAPPY, EndingType.NORMAL };
		scene.btEndingLayouts = Trim(scene.btEndingLayouts, endings.Length);
		for (int i = 0; i < endings.Length; i++)
		{
			BtEndingLayout layout = scene.btEndingLayouts[i];
			layout.endingType = endings[i];
			layout.button.onClick.Add(() => scene.OnClickBtEnding(layout));
		}
	}
}
