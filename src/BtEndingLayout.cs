/*
 * Toggles an ending button between enabled, with a white outlined label, and disabled, with a
 * plain grey label at 150/255 per channel.
 */
using UnityEngine;

public class BtEndingLayout : MonoBehaviour 
{
	public UILabel labelBtName;
	public UIButton button;
	public EndingType endingType;

	public void SetActive(bool isActive)
	{
		if (!isActive) {
			button.isEnabled = false;
			labelBtName.effectStyle = UILabel.Effect.None;
			labelBtName.color = new Color (150.0f/255, 150.0f/255, 150.0f/255);
		} else {
			button.isEnabled = true;
			labelBtName.effectStyle = UILabel.Effect.Outline8;
			labelBtName.color = new Color (1, 1, 1);
		}
	}
}
