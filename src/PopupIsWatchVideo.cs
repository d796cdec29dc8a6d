using UnityEngine;

public class PopupIsWatchVideo : BCLayer {
	public UILabel labelDescription;
		
	public override void StartLayer()
	{
		base.StartLayer();
		// data must be a string or null, since any other type makes the cast throw. The NGUI color
		// tag wraps only that text, followed by a blank line and the localized sentence.
		labelDescription.text = string.Format("[58FFF8FF]{0}[-]\n\n{1}", (string)data, Localization.Get("text215"));
	}
		
	// Yes 버튼에 대한 클릭 이벤트 처리 함수
	public void OnClickBtYes()
	{
		EndLayer(PopupRespond.YES);
	}
		
	// No 버튼에 대한 클릭 이벤트 처리 함수
	public void OnClickBtNo()
	{
		EndLayer(PopupRespond.NO);
	}
}
