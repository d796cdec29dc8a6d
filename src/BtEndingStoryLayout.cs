/*
 * Enables or locks one ending-story button, switching its label between white and grey and
 * toggling a blocking overlay.
 */
using UnityEngine;

public class BtEndingStoryLayout : MonoBehaviour {

	public EndingType endingType;
	public UIButton button;
	public UILabel label;
	public GameObject BlockObj;

	public void SetActive (bool isActive) {
		button.isEnabled = isActive;

		if (isActive) {
			label.color = new Color (1f, 1f, 1f);
			BlockObj.SetActive (false);
		} else {
			// 0.5882353 is 150/255, the grey shown for a locked ending.
			label.color = new Color (0.5882353f, 0.5882353f, 0.5882353f);
			BlockObj.SetActive (true);
		}
	}
}
