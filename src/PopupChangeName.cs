/*
 * Popup layer where the player enters a first and second name, which are submitted to SaveData.
 * OnEnable sizes the first-name label by the current language: 16 for English and 20 for any
 * other. The save call answers through CallBack_Name, which closes the layer with YES on OK or
 * shows a three-second toast on any other response.
 */
using UnityEngine;

public class PopupChangeName : BCLayer
{
	public UIInput Input_FirstName;
	public UIInput Input_SecondName;
	public UILabel m_FirstNameLabel;

	void OnEnable()
	{
		if (Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
		{
			m_FirstNameLabel.fontSize = 16;
		}
		else
		{
			m_FirstNameLabel.fontSize = 20;
		}
	}

	public void OnClickBtOk()
	{
		NameType nameType = new NameType();
		nameType.firstName = Input_FirstName.value;
		nameType.secondName = Input_SecondName.value;
		Singleton<SaveData>.Instance.SetUserName(nameType, new SaveData.CALLBACK(CallBack_Name));
	}

	private void CallBack_Name(SaveData.NameRespond respond)
	{
		// Any response but OK is a rejection; for a code other than NULL or NUMBER the toast
		// text stays empty.
		if (respond != SaveData.NameRespond.OK)
		{
			string toastText = string.Empty;
			switch (respond)
			{
			case SaveData.NameRespond.NULL:
				toastText = Localization.Get("text99");
				break;
			case SaveData.NameRespond.NUMBER:
				toastText = Localization.Get("text100");
				break;
			}
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(toastText, 3f);
		}
		else
		{
			EndLayer(PopupRespond.YES);
		}
	}
}
