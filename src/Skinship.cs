using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Gesture screen: an idle view of balloon buttons and a select view showing the chosen reaction.
/// </summary>
public class Skinship : BCScene {

	/// <summary>팝업</summary>
	public PopupManager_Skinship popupManager;

	/// <summary>스킨십 대상</summary>
	public CharacterList who;

	/// <summary>캐릭터 얼굴 이미지</summary>
	public CharacterManager character;

	///<summary> 스킨십 버튼 </summary>
	public BtSkinshipLayout[] btSkinshipLayout;

	/// <summary>
	/// Unlocked skinship type numbers as ints, compared against (int)SkinshipType.
	/// </summary>
	public List<int> listSkinship = new List<int> ();

	/// <summary> 뷰 타입 </summary>
	SkinshipViewType viewType = SkinshipViewType.NONE;

	/// <summary>
	/// Indexed by (int)SkinshipViewType, so NONE, NSELECT and SELECT must be 0, 1 and 2.
	/// </summary>
	string[] aniName = {
		"Skinship_None",
		"Skinship_NSelect",
		"Skinship_Select"
	};

	public Animator SkinshipAni;

	public GameObject TopbarObj;
	public GameObject NSelectObj;
	public GameObject SelectObj;

	SkinshipType skinshipType;

	/// <summary>스킨십 데이터</summary>
	public List<SkinshipData> listSkinshipData;
	/// <summary>현재 스킨십 데이터</summary>
	public SkinshipData currentSkinshipData;

	public UILabel labelMent;
	public UILabel labelAction;

	public GameObject ActionDescriptionObj;
	public GameObject dialogueObj;

	public UI2DSprite spriteBg;

	void Start () {

		// Must run before the lookups below, which are all keyed by who.
		who = Singleton<SaveData>.Instance.who;

		character.Who (who);

		//스킨쉽리스트값 받기
		listSkinship = Singleton<SaveData>.Instance.characterdata [who].GetListSkinshipData ();
		listSkinshipData = Singleton<GetXmlData>.Instance.dicSkinshipData [who];

		//스킨쉽 버튼 레이아웃 설정
		for (int i = 0; i < btSkinshipLayout.Length; i++)
            SetBtValue(btSkinshipLayout[i]);

        var bgSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_3");
        if (bgSprite != null)
            spriteBg.sprite2D = bgSprite;

        // viewType is NONE here, which starts the repeating description popup.
        ChangeViewState (viewType);
        Singleton<BaseSingleton>.Instance.SoundPlay("bgm_love", SettingSoundType.BGM);
    }

	// 버튼 레이아웃 설정
	public void SetBtValue (BtSkinshipLayout layout) {
		layout.SetValue ();
	}

	// 스킨십 타입을 지정값으로 변경하는 함수
	public void SetSkinshipTypeForSelect (SkinshipType _skinshipType) {
		skinshipType = _skinshipType;
		ChangeViewState (SkinshipViewType.SELECT);
	}

	/// <summary>
	/// 캐릭터 음성 재생 버튼 함수
	/// </summary>
	public void OnClickBtVoice () {
		Singleton<BaseSingleton>.Instance.SoundPlay (currentSkinshipData.voiceFileName, SettingSoundType.VOICE);
        Singleton<BaseSingleton>.Instance.SoundPlay("button");
    }

	/// <summary>
	/// 선택뷰의 백버튼 함수
	/// </summary>
	public void OnClickSelectBtBack () {
		// Back only leaves the select view; in other views it just plays the button sound.
		if (viewType == SkinshipViewType.SELECT) {
			ChangeViewState (SkinshipViewType.NSELECT);
		}
		Singleton<BaseSingleton>.Instance.SoundPlay("button");
	}

	/// <summary>
	/// 변경된 상태값으로 레이아웃 설정함수
	/// </summary>
	/// <param name="changeViewType">Change view type.</param>
	public void ChangeViewState (SkinshipViewType changeViewType) {
		viewType = changeViewType;
		SkinshipAni.Play (aniName [(int)viewType]);
		switch (viewType) {
		case SkinshipViewType.NONE:
		case SkinshipViewType.NSELECT:
			InitSetValue ();
			SelectObj.SetActive (false);
			NSelectObj.SetActive (true);
			// Each call into NONE or NSELECT adds a new repeat without cancelling any earlier one.
			InvokeRepeating ("ActivePopupDescription", 2.0f, 15.0f);
			break;
		case SkinshipViewType.SELECT:
			dialogueObj.SetActive (false);
			SetValueOfSkinshipData ();
			NSelectObj.SetActive (false);
			SelectObj.SetActive (true);
			// Cancels every pending repeat of the popup, however many were added.
			CancelInvoke ("ActivePopupDescription");
			InActivePopupDescription ();
			break;
		}
	}

	/// <summary>
	/// 스킨십 데이터 대입 함수
	/// </summary>
	void SetValueOfSkinshipData () {
		//대입받는 숫자
		int _index = 0;

		//대입변수 최소값
		int _start = GetSkinshipNumberOfStart (skinshipType);

		//대입변수 최대값
		int _end = _start + GetSkinshipNumberOfLength (skinshipType);

		// Random.Range with ints excludes _end; for LEAN it picks 2 or 3.
		_index = Random.Range (_start, _end);
		// listSkinshipData must hold at least _end entries in this order or this throws.
		currentSkinshipData = listSkinshipData [_index];

		ActionDescriptionObj.gameObject.SetActive (true);
		labelAction.GetComponent<TextFx.TextFxNGUI> ().SetText (currentSkinshipData.actionDescription);
		// The reply appears after the action text has shown for two seconds.
		StartCoroutine (SetSelectValue ());
	}

	// 값 설정
	IEnumerator SetSelectValue () {
		yield return new WaitForSeconds (2.0f);
		// Skips the reply if the player backed out during the wait.
		if (viewType == SkinshipViewType.SELECT) {
			ActionDescriptionObj.gameObject.SetActive (false);

			//캐릭터 객체에 값대입
            character.ChangeFace(currentSkinshipData.face);

            //메세지창 값대입
            labelMent.text = currentSkinshipData.ment;

			dialogueObj.SetActive (true);
		}
	}

	/// <summary>
	/// Takes a finished line of text as-is, replacing the current message.
	/// </summary>
	public void CallbackFunc (string target) {
		labelMent.text = target;
	}

	// 스킨십 타입에 따라 시작 넘버 반환 함수
	int GetSkinshipNumberOfStart (SkinshipType _skinshipType) {
		int _returnValue = 0;

		// Six types use two entries each (0 to 11), then TOUCHHAND takes 12 to 14, HUG 15 to 17 and
		// BIRDKISS 18 to 19.
		switch (_skinshipType) {
		/// <summary>머리쓰다듬기</summary>
		case SkinshipType.TOUCHHEAD:
			_returnValue = 0;
			break;
		/// <summary>안기</summary>
		case SkinshipType.LEAN:
			_returnValue = 2;
			break;
		/// <summary>팔베개</summary>
		case SkinshipType.ARMPILLOW:
			_returnValue = 4;
			break;
		/// <summary>등 허리 쓰다듬기</summary>
		case SkinshipType.TOUCHHIP:
			_returnValue = 6;
			break;
		/// <summary>무릎 베개</summary>
		case SkinshipType.KNEEPILLOW:
			_returnValue = 8;
			break;
		/// <summary>손잡기</summary>
		case SkinshipType.HOLDHAND:
			_returnValue = 10;
			break;
		/// <summary>손등쓰다듬기</summary>
		case SkinshipType.TOUCHHAND:
			_returnValue = 12;
			break;
		case SkinshipType.HUG:
			_returnValue = 15;
			break;
		case SkinshipType.BIRDKISS:
			_returnValue = 18;
			break;
		}

		// A type with no case starts at 0 and picks among the head-touch entries.
		return _returnValue;
	}

	int GetSkinshipNumberOfLength (SkinshipType _skinshipType) {
		int _returnValue = 0;

		// Types before TOUCHHAND get two entries; the rest get three.
		if (_skinshipType < SkinshipType.TOUCHHAND)
			_returnValue = 2;
		else
			_returnValue = 3;

        if (_skinshipType == SkinshipType.BIRDKISS)
            _returnValue = 2;

        return _returnValue;
	}

	void InitSetValue () {
        //기본표정으로 설정
        character.ChangeFace(FaceType.COMMON);
        // Null before the first selection, so there is no voice to stop.
        if(currentSkinshipData != null) {
            if(AudioController.IsPlaying(currentSkinshipData.voiceFileName))
                AudioController.Stop(currentSkinshipData.voiceFileName);
        }
    }

	/// <summary>
	/// 백키 재정의
	/// </summary>
	public override void BackPressed () {
		if (viewType == SkinshipViewType.SELECT) {
			OnClickSelectBtBack ();
            // Together with OnClickSelectBtBack the button sound plays twice.
            Singleton<BaseSingleton>.Instance.SoundPlay("button");
        }
		else
			base.BackPressed ();

	}

	public void ActivePopupDescription () {
		// The timer only opens the popup outside the select view and if it is closed.
		if (viewType != SkinshipViewType.SELECT && !popupManager.popupSkinshipDescriptionObj.activeSelf)
			popupManager.popupSkinshipDescriptionObj.SetActive (true);
	}

	public void InActivePopupDescription () {
		if (popupManager.popupSkinshipDescriptionObj.activeSelf)
			popupManager.popupSkinshipDescriptionObj.SetActive (false);
	}



}
