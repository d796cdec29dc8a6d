/*
 * Shows one character by filling the layered sprite array spriteLook, whose slots are indexed by
 * LookChangeItemType values. Who stores the character in the shared who field and picks a path:
 * regular characters get every slot from saved look data through SetLook and ReFreshLook, while
 * silhouette characters get only a body image. SetPos then places the parts object. ChangeFace and
 * CharacterAlpha adjust the current look, so they rely on Who having run first.
 */
using UnityEngine;
using UnityEngine.UI;


public class CharacterManager : MonoBehaviour {

    public UI2DSprite[] spriteLook;

    public GameObject PartsObj;
    protected CharacterList who;
    public Animator ani;

    private Vector2 silBodyPos = new Vector2(12, -26);
    private Vector2 charBodyPos = new Vector2(12, -135);

    private Vector2 PartsCommonPos = new Vector2(-102, 555);
    private Vector2 PartsDownPos = new Vector2(-102, 537);

    #region 스토리에서 사용하는 CharacterManager 내 Callback 함수들.

    /// <summary>
    /// Skips the rebuild when the story names NONE or the character already shown.
    /// </summary>
    public void StoryWho(CharacterList _character) {
        if (who != _character && _character != CharacterList.NONE) {
            Who(_character);
        }
    }

    #endregion

    public void Who(CharacterList _character) {
        if (_character == CharacterList.NONE) {
            return;
        }

        who = _character;

        // Values in neither group only update who and the parts position, and the sprites keep
        // their previous images.
        switch (who) {
            case CharacterList.BOY1:
            case CharacterList.BOY2:
            case CharacterList.BOY3:
            case CharacterList.BOY4:
            case CharacterList.BOY5:
            case CharacterList.OTHER:

                SetLookFull();

                break;
            case CharacterList.SIL_GUARD:
            case CharacterList.SIL_MHIGH1:
            case CharacterList.SIL_MHIGH2:
            case CharacterList.SIL_WHIGH1:
            case CharacterList.SIL_WHIGH2:
            case CharacterList.SIL_MAN:
            case CharacterList.SIL_WOMAN:
            case CharacterList.SIL_WOMANDOCTOR:
            case CharacterList.SIL_BOY:

                SetSil();
                break;
        }

        SetPos();


    }


    public void SetSil() {

        for (int index = 0; index < spriteLook.Length; index++) {

            // The BODY slot takes the bundle image named after the character value, and every
            // other slot is cleared; if that image is missing, the body keeps its old sprite.
            if (index == (int)LookChangeItemType.BODY) {
                Debug.Log(string.Format("LookChange/SIL/{0}", who));
                Sprite spr = Singleton<BaseSingleton>.Instance.GetImageFromBundle(who.ToString());
                if (spr != null) {
                    spriteLook[index].sprite2D = spr;
                    spriteLook[index].transform.localPosition = silBodyPos;
                    spriteLook[index].MakePixelPerfect();
                }
            } else {
                spriteLook[index].sprite2D = null;
            }
        }
    }
    public void SetLookFull() {

        for (int i = 0; i < spriteLook.Length; i++) {
            // The slot index is cast to the enum, so the array order must follow
            // LookChangeItemType.
            LookChangeItemType _itemType = (LookChangeItemType)i;

            if (_itemType == LookChangeItemType.BODY) {
                spriteLook[i].transform.localPosition = charBodyPos;
            }

            SetLook(_itemType, Singleton<SaveData>.Instance.characterdata[who].GetLookChangeItemValue(_itemType));
        }
    }

    private void SetPos() {

        switch (who) {
            case CharacterList.BOY1:
            case CharacterList.BOY5:
                PartsObj.transform.localPosition = PartsDownPos;
                break;
            default:
                PartsObj.transform.localPosition = PartsCommonPos;
                break;
        }
    }

    protected virtual void SetLook(LookChangeItemType _itemType, int _id) {

        LookChangeData data = new LookChangeData();
        // A negative id skips the table lookup and passes a newly constructed LookChangeData on to
        // ReFreshLook.
        if (_id >= 0) {
            data = Singleton<GetXmlData>.Instance.dicLookChangeData[_itemType][_id];
        }
        ReFreshLook(_itemType, data);
    }

    private void ReFreshLook(LookChangeItemType _itemType, LookChangeData data) {
        if (data != null) {
            // A non-negative id loads the image and places it at (posX, -posY), which flips the Y
            // value; a negative id clears the slot, and a missing image leaves the old sprite.
            if (data.id >= 0) {
                Sprite spr = GetImage(_itemType, data.imageName);
                if (spr != null) {
                    spriteLook[(int)_itemType].sprite2D = spr;
                    spriteLook[(int)_itemType].MakePixelPerfect();

                    spriteLook[(int)_itemType].transform.localPosition = new Vector2(data.posX, -data.posY);
                }
            } else {
                spriteLook[(int)_itemType].sprite2D = null;
            }
        }
    }

    private Sprite GetImage(LookChangeItemType _itemType, string _imageName) {
        string _path = _itemType.ToString();
        if (_itemType == LookChangeItemType.ACC2) {
            _path = LookChangeItemType.ACC.ToString();
        }
        return Singleton<BaseSingleton>.Instance.GetImageFromBundle(_imageName);
    }

    public void ChangeFace(FaceType _faceType) {
        int _id = GetFaceId(_faceType);
        LookChangeItemType _itemType = LookChangeItemType.FACE;
        // The same computed id indexes the FACE table and, for BOY1 to BOY5, the EYEBROW table as
        // well.
        LookChangeData data = Singleton<GetXmlData>.Instance.dicLookChangeData[_itemType][_id];
        ReFreshLook(_itemType, data);
        if ((int)who >= (int)CharacterList.BOY1 && (int)who <= (int)CharacterList.BOY5) {
            _itemType = LookChangeItemType.EYEBROW;
            data = Singleton<GetXmlData>.Instance.dicLookChangeData[_itemType][_id];
            ReFreshLook(_itemType, data);
        }
    }

    private int GetFaceId(FaceType _faceType) {
        // Each character owns a block of seven face entries; for example, who 2 with face value 3
        // gives (2-1)*7-1+3 = 9.
        return ((int)who - 1) * 7 - 1 + (int)_faceType;
    }

    private void RefreshFace(FaceType _faceType, LookChangeItemType _itemType, string imageName) {
        spriteLook[(int)_itemType].sprite2D = GetImage(_itemType, imageName.ToString());
    }

    /// <summary>
    /// True tints every layer to 200/255 grey and false restores white; a colour is assigned only
    /// when it differs.
    /// </summary>
    public void CharacterAlpha(bool _isActiveAlpha) {
        Color targetCharacterColor = default(Color);

        if (_isActiveAlpha) {
            targetCharacterColor = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f);
        } else {
            targetCharacterColor = new Color(1, 1, 1);
        }

        for (int i = 0; i < spriteLook.Length; i++) {
            if (spriteLook[i].color != targetCharacterColor) {
                spriteLook[i].color = targetCharacterColor;
            }
        }
    }
}
