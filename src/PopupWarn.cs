/*
 * Warning popup fed a WarnSendData through the base data field; shows the description, shows the
 * tip row only when a tip exists, and can swap the buttons.
 */
using UnityEngine;

public class WarnSendData{
	public string description;
	public string tip;
	public bool isButtonChange;
};

public class PopupWarn : BCLayer
{
	public UILabel labelText;
	public UILabel labelTip;
	public GameObject tipObj;
	public Transform[] button;
	private Vector2[] position = { new Vector2(-105, 0), new Vector2 (105, 0) };

	public override void StartLayer ()
	{
		base.StartLayer ();

		// SetBaseData must supply a WarnSendData before StartLayer runs.
		WarnSendData warnSendData = (WarnSendData)data;
		labelText.text = warnSendData.description;

		if (warnSendData.tip != null)
		{
			labelTip.text = warnSendData.tip;
			tipObj.SetActive(true);
		}
		else
			tipObj.SetActive(false);

		// Unswapped, button 0 sits at x = -105 and button 1 at x = 105.
		if (!warnSendData.isButtonChange)
		{
			button[0].localPosition = position[0];
			button[1].localPosition = position[1];
		}
		else
		{
			button[0].localPosition = position[1];
			button[1].localPosition = position[0];
		}
	}

	public void OnClickBtYes ()
	{
		EndLayer (PopupRespond.YES);
	}
}
