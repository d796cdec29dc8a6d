/*
 * On Start, shows a localized insomnia percentage line and an icon chosen by the current
 * character's scene day.
 */
using UnityEngine;

public class InsomniaMessageManager : MonoBehaviour
{
	public UILabel labelInsomniaMessage;
	public UI2DSprite image;
	
	void Start () {
		SetInsomniaMessage();
	}
	
	void SetInsomniaMessage()
	{
		// A who of NONE means no character, so day 1 is used. Days above 15 reuse entry 15.
		int day = 1;
		if(Singleton<SaveData>.Instance.who != CharacterList.NONE) day = Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who].GetSceneData().day;
		if(day > 15) day = 15;
		
		// listInsomniaMessage is indexed directly by day, so it needs entries 1 through 15.
		int percent = Singleton<GetXmlData>.Instance.listInsomniaMessage[day].percent;
		string message = Singleton<GetXmlData>.Instance.listInsomniaMessage[day].message;
		// Renders text112, the percent and a colon in the first color, then the message in the
		// second color. For example, percent 40 gives "text112 40% : message".
		labelInsomniaMessage.text = string.Format("[5F65A7FF]{2} {0}% : [-][353B78FF]{1}", percent, message, Localization.Get("text112"));
		
		image.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/InsomniaIcon/{0}",Singleton<GetXmlData>.Instance.listInsomniaMessage[day].iconName));
	}
}
