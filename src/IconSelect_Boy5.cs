/*
 * Locks one character icon until characters 1 through 4 all have a saved happy ending, unless the
 * membership grade is BLACK. While locked, a click shows a toast instead of the select popup.
 */
using UnityEngine;

public class IconSelect_Boy5 : IconSelect {

	public GameObject BlockObj;
	public UIButton BtIcon;

	void Start()
	{
		CheckActive();
	}

	void CheckActive()
	{
		bool value = true;

		//맴버쉽이 아닐 경우 딱 한번만 체크해준다.
		if (Singleton<SaveData>.Instance.membershipGrade != MembershipGrade.BLACK) {
			// Index 0 is skipped, and any one missing ending leaves value false.
			for (int i = 1; i < 5; i++) {
				if (!Singleton<SaveData>.Instance.characterdata [(CharacterList)i].IsHasEndingSaveData (EndingType.HAPPY)) {
					value = false;
				}
			}
		}

		SetActive (value);
	}

	public override void OnClickIcon ()
	{
        if (BlockObj.activeSelf) {
			string text = string.Format(Localization.Get("text106"), Singleton<Strings>.Instance.BoyNames[5]);
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage (text, 3.0f);
		} else {
			base.OnClickIcon();
		}
	}

	void SetActive(bool isActive)
	{
		BlockObj.SetActive (!isActive);
	}
}
