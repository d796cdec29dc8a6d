// The Main scene's phone as the scene file lays it out: three views (SELECT, LOGIN, NAME), one underline
// per language, the character icons in the select view and the name entry in the name view; the
// download popup's voice buttons; the settings popup's volume sliders.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void FinishMain(Main scene)
	{
		Select_Phone phone = scene.selectPhone;
		phone.popupManager.currentScene = scene;
		phone.SelectObjs = Trim(phone.SelectObjs, 3);
		phone.underLineObjs = Trim(phone.underLineObjs, 5);
		phone.m_UnderLineObjs_Select = Trim(phone.m_UnderLineObjs_Select, 5);
		for (int i = 0; i < 3; i++)
		{
			phone.SelectObjs[i].name = ((SelectType)i).ToString();
			phone.SelectObjs[i].SetActive(false);
		}
		for (int i = 1; i <= 5; i++)
		{
			GameObject icon = Child(phone.SelectObjs[(int)SelectType.SELECT].transform, ((CharacterList)i).ToString());
			IconSelect iconSelect = i < 5 ? Add<IconSelect>(icon) : Add<IconSelect_Boy5>(icon);
			iconSelect.who = (CharacterList)i;
		}
		Add<Select_Phone_Name>(Child(phone.SelectObjs[(int)SelectType.NAME].transform, "Join"));

		// The download popup's voice buttons, one per character, to listen to while it downloads.
		for (int i = 1; i <= 5; i++)
		{
			Add<DownBtLayout>(Child(scene.popupResourceDownloadObj.transform, "down" + (CharacterList)i)).who = (CharacterList)i;
		}

		// The settings popup: one volume slider per sound category, its change hooked to the layout.
		foreach (SettingSoundType type in Enum.GetValues(typeof(SettingSoundType)))
		{
			PopupSettingSliderLayout layout = Add<PopupSettingSliderLayout>(Child(scene.popupManager.PopupSettingObj.transform, type.ToString()));
			layout.settingSoundType = type;
			layout.slider.onChange.Add(layout.ChangeSliderValue);
		}
	}
}
