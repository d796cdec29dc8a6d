/*
 * Drives the phone screen's three views (name entry, login and character select), showing one at a
 * time from SelectObjs. Start picks the name view when no user name is saved and the login view
 * otherwise, then marks the underline for the current language. Login moves to the select view,
 * and the name and card buttons open popups through the shared popup manager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Values index SelectObjs, so SELECT, LOGIN and NAME map to elements 0, 1 and 2.
/// </summary>
public enum SelectType
{
	SELECT,
	LOGIN,
	NAME,
}

public class Select_Phone : MonoBehaviour {

    public SelectType selectType = SelectType.LOGIN;
    public PopupManager_Select popupManager;

    public GameObject[] SelectObjs;
	public UILabel labelName;
    public GameObject[] underLineObjs;
    public GameObject[] m_UnderLineObjs_Select;

	void Start () {
        Init();
		SetUnderLine ();
	}

    void Init()
    {
        AllViewInActive();
        // A null user name means none has been entered yet, so the name view comes first.
        if (Singleton<SaveData>.Instance.GetUserName() == null)
        {
            selectType = SelectType.NAME;
        }
        else
        {
            selectType = SelectType.LOGIN;
        }
        ChangeView(selectType);
	}

	void SetUnderLine()
	{
		for (int i = 0; i < underLineObjs.Length; i++) {
			underLineObjs [i].SetActive (false);
		}

        for (int i = 0; i < underLineObjs.Length; i++)
        {
            m_UnderLineObjs_Select[i].SetActive(false);
        }
        
        // Languages not listed keep index 0, the Korean slot. Both underline arrays need at least
        // five elements, since English uses index 4.
        int langIndex = 0;
		switch (Singleton<BaseSingleton>.Instance.mLang)
        {
		case SystemLanguage.Korean: langIndex = 0; break;
		case SystemLanguage.ChineseSimplified: langIndex = 1; break;
		case SystemLanguage.ChineseTraditional: case SystemLanguage.Chinese: langIndex = 2; break;
		case SystemLanguage.Japanese: langIndex = 3; break;
		case SystemLanguage.English: langIndex = 4; break;
		}

		underLineObjs [langIndex].SetActive (true);
        m_UnderLineObjs_Select[langIndex].SetActive(true);
    }

    public void ChangeView(SelectType changeType)
    {
        AllViewInActive();
        selectType = changeType;
        ActiveView();
    }

    public void ActiveView()
    {
        // The label is set now and set again after the frame ends, through waitNSetName.
        if (selectType == SelectType.LOGIN && Singleton<SaveData>.Instance.GetUserName() != null)
        {
            labelName.text = Singleton<SaveData>.Instance.GetUserName().GetFullName ();

            StartCoroutine(waitNSetName());
        }
        // ChangeView hides every view first, so only this one stays active.
        SelectObjs[(int)selectType].SetActive(true);
    }

    private IEnumerator waitNSetName()
    {
        yield return new WaitForEndOfFrame();
        labelName.text = Singleton<SaveData>.Instance.GetUserName().GetFullName();
    }

    void AllViewInActive()
    {
        for (int i = 0; i < SelectObjs.Length; i++)
        {
            if (SelectObjs[i].activeSelf)
            {
                SelectObjs[i].SetActive(false);
            }
        }
    }

    public void OnClickBtCard()
    {
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupCardObj);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }

    public void OnClickBtLogin()
    {
        ChangeView(SelectType.SELECT);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }

	public void OnClickBtName()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChangeNameObj, CallbackChangeName);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	/// <summary>
	/// Reads the name again whatever the popup response was.
	/// </summary>
	void CallbackChangeName(PopupRespond respond, object data)
	{
		labelName.text = Singleton<SaveData>.Instance.GetUserName ().GetFullName ();
	}
}
