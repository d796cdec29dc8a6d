/*
 * Binds one slider to the saved volume of its sound type, reloading the value on each enable and
 * writing it back on change.
 */
using UnityEngine;

public class PopupSettingSliderLayout : MonoBehaviour
{
	public SettingSoundType settingSoundType;

	public UISlider slider;

	private void OnEnable()
	{
		slider.value = Singleton<SaveData>.Instance.GetSoundVolumeValue(settingSoundType);
	}

	public void ChangeSliderValue()
	{
		Singleton<SaveData>.Instance.SetSoundVolumeValue(settingSoundType, slider.value);
	}
}
