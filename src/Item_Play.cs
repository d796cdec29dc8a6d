/*
 * Drives the row of a playing item. SetValue fills the title and total length and resets the
 * slider, then Update mirrors ItemData.currentTime into the slider and a colored elapsed/total
 * label each frame. When progress reaches 1 with replay off, it rewinds, returns the item to NONE
 * and turns subtitles off; if the item is still PLAY but no longer playing, it becomes NPLAY. A
 * slider click sets IsUserSearchPlayTime so that ChangeSliderValue seeks once.
 */
using UnityEngine;
using System;

public class Item_Play : MonoBehaviour {

	public ItemData itemData;
	public UILabel labelTitle;
	public UILabel labelPlayTime;
	public UISlider slider;
	public UIButton btReplay;

	private TimeSpan playTimeSpan;

	public bool IsUserSearchPlayTime;

	public void SetValue(string _title, double _playtime){

		playTimeSpan = TimeSpan.FromSeconds(_playtime);
		labelTitle.text = _title;
		labelPlayTime.text = string.Format("({0}:{1})", playTimeSpan.Minutes, playTimeSpan.Seconds);

		slider.value = 0;
	}

	void Update(){

		if(itemData == null) return;

		if(itemData.isPlaying()){

			// Elapsed over total, so 30 of 120 seconds gives 0.25.
			float progress = itemData.currentTime / itemData.playTime;

			slider.value = progress;

			TimeSpan ts = TimeSpan.FromSeconds(itemData.currentTime);
			labelPlayTime.text = string.Format("([5D8BD1FF]{0}:{1}[-][C0C0C0FF]/{2}:{3}[-])", ts.Minutes, ts.Seconds, playTimeSpan.Minutes, playTimeSpan.Seconds);

			if(progress >= 1 && !itemData.isRePlay){
				itemData.currentTime = 0;
				itemData.ChangeItemState(ItemState.NONE);

				Singleton<DV_VoiceSubTitle>.Instance.OffSubTitle();
			}


		}else{

			switch(itemData.itemState){

				case ItemState.PLAY:
				itemData.ChangeItemState(ItemState.NPLAY);
				break;

			}
		}

	}

	public void OnClickBtReplay(){
		
		bool isRePlay = !itemData.isRePlay;
		itemData.isRePlay = isRePlay;
		
		if(!isRePlay){
			// Replay off dims the button to alpha 100/255, and replay on restores full opacity.
			btReplay.defaultColor = new Color(1,1,1, 100f / 255);
		}else{
			btReplay.defaultColor = new Color(1,1,1, 255f / 255);
		}
	}

	public void ChangeSliderValue(){

		// Only a call with the flag set applies the seek, and clearing it right away keeps later
		// calls from seeking again.
		if(!IsUserSearchPlayTime) return;

		IsUserSearchPlayTime = false;

		if(itemData == null) return;

		float progress = slider.value;

		if(itemData.isPlaying()){

			// While playing, the seek moves currentTime; otherwise the position is stored in
			// startTime.
			itemData.currentTime = progress * itemData.playTime;

		}else{
			itemData.startTime = progress * itemData.playTime;
		}
	}

	public void OnClickSlider(){

		IsUserSearchPlayTime = true;
		ChangeSliderValue();
	}
}
