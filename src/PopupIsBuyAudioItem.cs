/*
 * On start, casts the layer data to a VoiceItem_SendObject, keeps its AudioData and character, and
 * fills the membership-point, price and localized description labels. The yes and no buttons close
 * the layer with the matching response.
 */
using UnityEngine;

public class PopupIsBuyAudioItem : BCLayer {

	public UILabel labelMembershipPoint;
	public UILabel labelDescription;
	public UILabel labelItemPrice;

	private AudioData voiceData;
	private CharacterList who;

	public override void StartLayer(){
		
		base.StartLayer();

		VoiceItem_SendObject sendObj = (VoiceItem_SendObject)data;

		voiceData = sendObj.audioData;
		who = sendObj.who;

		SetUI();
	}

	private void SetUI(){

		labelMembershipPoint.text = string.Format("+{0}", voiceData.membershipPoint);
		labelItemPrice.text = voiceData.price.ToString();
		labelDescription.text = string.Format(Localization.Get("text211"), Singleton<Strings>.Instance.BoyNames[(int)who], voiceData.name);
	}

	public void OnClickBtNo(){

		EndLayer(PopupRespond.NO);	

	}

	public void OnClickBtYes(){

		EndLayer(PopupRespond.YES);
	}


}
