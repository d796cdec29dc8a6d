/*
 * Opens the select popup with this icon's character as its data, then plays the button sound.
 */
using UnityEngine;

public class IconSelect : MonoBehaviour {

	public Select_Phone select_phone;
	public CharacterList who;

	public virtual void OnClickIcon()
	{
		select_phone.popupManager.OpenPopup (select_phone.popupManager.popupSelect, null, who);
		Singleton<BaseSingleton>.Instance.SoundPlay ("button", SettingSoundType.EFFECT);
	}
}
