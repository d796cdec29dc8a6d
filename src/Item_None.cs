/*
 * Shows an idle item's title and length, and its play button moves the shared ItemData into the
 * PLAY state.
 */
using UnityEngine;

public class Item_None : MonoBehaviour {

	public ItemData itemData;
	public UILabel labelTitle;
	public UILabel labelPlayTime;

	public void SetValue(string _title, double _playtime){

		System.TimeSpan ts = System.TimeSpan.FromSeconds(_playtime);
		labelTitle.text = _title;
		// Minutes and Seconds are unpadded TimeSpan parts and hours are dropped, so 125 seconds
		// shows as (2:5).
		labelPlayTime.text = string.Format("({0}:{1})", ts.Minutes, ts.Seconds);
	}

	public void OnClickBtPlay(){
	
		itemData.ChangeItemState(ItemState.PLAY);
	}



}
