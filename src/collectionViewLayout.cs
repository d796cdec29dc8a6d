/*
 * Fills the collection profile panel for one character: icon, profile labels, introduction voice,
 * ending-story buttons and cut-image buttons, each unlocked by that character's save data. Image
 * paths follow numbering rules in GetPathOfImageCut. Tapping an unlocked cut opens PopupIllust
 * with the cut name, tapping a locked cut shows a toast naming how to get it, and tapping an
 * ending pushes the Story scene.
 */
using UnityEngine;

public class collectionViewLayout : MonoBehaviour {

	public PopupManager_Collection popupManager;

	public CharacterList who;
	public UI2DSprite spriteIcon;
	public UILabel labelName;
	public UILabel labelAge;
	public UILabel labelWork;
	public UILabel labelWorkLength;
	public UILabel labelHashTag;
	public BtCollectionImageLayout[] btCollectionImageLayouts;
	public BtEndingStoryLayout[] btEndingStoryLayouts;

	private string audioId;

	public void SetProfile (CharacterList _who) {
		// Stopping first uses the previous character's audioId, so a change of character silences
		// the old introduction.
		StopAudio ();
		who = _who;

		SetBtEnding ();

		// The character number fills the icon name; for example, character 3 gives img_c_03.
		spriteIcon.sprite2D = Resources.Load<Sprite> (string.Format ("Image/Common/CharacterIcon/img_c_0{0}", (int)who));

		ProfileData profileData = Singleton<GetXmlData>.Instance.listProfileData [(int)who];
		// The bracketed hex codes are NGUI colour tags. The localized caption ({1}) comes first,
		// then the value ({0}).
		labelName.text = string.Format ("[5585BFFF]{1}[-]  [374E82FF]{0}[-]", profileData.name, Localization.Get ("text121"));
		labelAge.text = string.Format ("[6499D9FF]{1}[-]  [374E82FF]{0}[-]", profileData.age, Localization.Get ("text122"));
		labelWork.text = string.Format ("[5585BFFF]{1}[-]  [374E82FF]{0}[-]", profileData.work, Localization.Get ("text123"));
		labelWorkLength.text = string.Format ("[374E82FF]{1} {0}[-]", profileData.workLength, Localization.Get ("text124"));
		labelHashTag.text = profileData.hashTag;

		audioId = string.Format ("{0}_INTRODUCE", who);

		SetImage (who);
	}

	void OnDisable () {
		StopAudio ();
	}

	void StopAudio () {
		if (AudioController.IsPlaying (audioId)) {
			AudioController.Stop (audioId);
		}
	}

	void SetBtEnding () {
		CharacterType characterdata = Singleton<SaveData>.Instance.characterdata [who];

		// Enum value 0 is skipped and value i maps to button i - 1, so the array needs one fewer
		// entry than the enum has values.
		for (int i = 1; i < System.Enum.GetValues(typeof(EndingType)).Length; i++) {
			int buttonIndex = i - 1;
			bool isUnlock = characterdata.IsHasEndingSaveData ((EndingType)i);
			btEndingStoryLayouts [buttonIndex].SetActive (isUnlock);
		}
	}

	void SetImage (CharacterList _who) {
		CharacterType characterdata = Singleton<SaveData>.Instance.characterdata [_who];

		// The same offset applies to cut types: value i maps to btCollectionImageLayouts[i - 1].
		for (int i = 1; i < System.Enum.GetValues(typeof(CutSaveType)).Length; i++) {
			int buttonIndex = i - 1;
			string path = GetPathOfImageCut ((CutSaveType)i, who, true);

			// A locked cut loads the same icon path with a "_lock" suffix and shows its lock
			// overlay.
			if (!characterdata.IsHasCutData ((CutSaveType)i)) {
				path = string.Format ("{0}_lock", path);
				btCollectionImageLayouts [buttonIndex].isActive = false;
				btCollectionImageLayouts [buttonIndex].lockObj.SetActive (true);
			} else {
				btCollectionImageLayouts [buttonIndex].isActive = true;
				btCollectionImageLayouts [buttonIndex].lockObj.SetActive (false);
			}

			btCollectionImageLayouts [buttonIndex].button.normalSprite2D = Resources.Load<Sprite> (path);
		}
	}

	/// <summary>
	/// Builds cut names from the character number n: DATE1 is 2n - 1 and DATE2 is 2n, so character
	/// 2 gives ep_datemini_3 and ep_datemini_4. Icon requests return the full Resources path under
	/// Image/Collection/&lt;character&gt;/ with a p25_ prefix. Non-icon requests return the bare
	/// name, which PopupIllust loads from the bundle.
	/// </summary>
	string GetPathOfImageCut (CutSaveType _type, CharacterList _who, bool isIcon) {
		string result = string.Empty;
		string allPath = string.Empty;
		string endPathFolder = isIcon ? "Collection" : "Story";

		switch (_type) {
		case CutSaveType.DATE1:
			result = string.Format ("ep_datemini_{0}", (int)_who + ((int)_who - 1));
			break;
		case CutSaveType.DATE2:
			result = string.Format ("ep_datemini_{0}", (int)_who + ((int)_who - 1) + 1);
			break;
		case CutSaveType.SPECIALDATE:
			result = string.Format ("ep_datefull_{0}", (int)_who);
			break;
		case CutSaveType.HAPPYENDING:
			result = string.Format ("ep_endingfull_{0}", (int)_who);
			break;
		case CutSaveType.SLEEP:
			result = string.Format ("sleep_full_{0}", (int)_who);
			break;
		}

		// For example, character BOY2 with DATE1 gives Image/Collection/BOY2/p25_ep_datemini_3.
		if (isIcon) {
			result = string.Format ("p25_{0}", result);
			allPath = string.Format ("Image/Collection/{0}/{1}", _who, result);
			return allPath;
		}

		string midPathFolder = string.Empty;

		switch (_type) {
		case CutSaveType.DATE1:
		case CutSaveType.DATE2:
			midPathFolder = StoryAction.DATECUT.ToString ();
			break;
		case CutSaveType.SPECIALDATE:
		case CutSaveType.HAPPYENDING:
			midPathFolder = StoryAction.ILLUSTE.ToString ();
			break;
		case CutSaveType.SLEEP:
			midPathFolder = "SLEEP";
			break;
		}

		allPath = string.Format ("Image/Story/{0}/{1}", midPathFolder, result);

		return result;
	}

	public void OnClickBtImage (BtCollectionImageLayout _btImageLayout) {
		if (_btImageLayout.isActive) {
			// isActive was set by SetImage, so only cuts present in save data open the full
			// illustration.
			popupManager.OpenPopup (popupManager.PopupIllust, null, GetPathOfImageCut (_btImageLayout.type, who, false));
		} else {
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage (GetNGetMessage (_btImageLayout.type), 3.0f);
		}

		Singleton<BaseSingleton>.Instance.SoundPlay ("button", SettingSoundType.EFFECT);
	}

	string GetNGetMessage (CutSaveType _type) {
		string result = string.Empty;
		int idx = (int)who;

		switch (_type) {
		case CutSaveType.DATE1:
		case CutSaveType.DATE2:
			// DATE1 and DATE2 share the same hint text. Each hint is formatted with the boy's name
			// and the name-plus-string entry for this character's index.
			result = string.Format (Localization.Get ("text92"), Singleton<Strings>.Instance.BoyNames [idx], Singleton<Strings>.Instance.BoyNamesAndString [idx]);
			break;
		case CutSaveType.SPECIALDATE:
			result = string.Format (Localization.Get ("text93"), Singleton<Strings>.Instance.BoyNames [idx], Singleton<Strings>.Instance.BoyNamesAndString [idx]);
			break;
		case CutSaveType.SLEEP:
			result = string.Format (Localization.Get ("text94"), Singleton<Strings>.Instance.BoyNames [idx], Singleton<Strings>.Instance.BoyNamesAndString [idx]);
			break;
		case CutSaveType.HAPPYENDING:
			result = string.Format (Localization.Get ("text95"), Singleton<Strings>.Instance.BoyNames [idx], Singleton<Strings>.Instance.BoyNamesAndString [idx]);
			break;
		}

		return result;
	}

	public void OnClickBtEndingStory (BtEndingStoryLayout _layout) {
		// Pushes the Story scene with data for this character and the button's ending type.
		BCSceneManager.Instance.Action (BCSceneManager.ACTION.ACTION_PUSH, SceneList.Story.ToString(), Singleton<BaseSingleton>.Instance.GetStorySendData (who, 15, _layout.endingType));
		Singleton<BaseSingleton>.Instance.SoundPlay ("button", SettingSoundType.EFFECT);
	}

	public void OnClickBtAudio () {
		// Any running introduction is stopped so the voice restarts from the beginning.
		StopAudio ();

		Singleton<BaseSingleton>.Instance.SoundPlay (audioId, SettingSoundType.VOICE);
		Singleton<BaseSingleton>.Instance.SoundPlay ("button", SettingSoundType.EFFECT);
	}
}
