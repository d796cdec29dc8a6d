/*
 * Holds one character's progress and writes every change to MD5Prefs under a key made by GetKey
 * from the character and a field name. The constructor loads all values once. After that, each
 * setter or Add method updates its field and stores it straight away, so the memory copy and the
 * saved copy stay in step. A finished story enters through AddListMetDay. It awards points and cut
 * records in EventSetValue, unlocks skinship actions by story day, and for an ending resets the
 * playthrough through DeleteSceneData. Outfit values come from the Singleton<GetXmlData> tables,
 * indexed by character and set id, and the small classes at the end hold that table and dialogue
 * data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SaveDataType;

public class CharacterType
{
    /// <summary>
    /// Suffixes passed to GetKey. The constructor reads each saved value back by exactly these
    /// strings, so renaming one makes it look under a new key and load its default.
    /// </summary>
    const string key_happyPoint = "happyPoint";
    const string key_sadPoint = "sadPoint";
    const string key_isBuyHint = "isBuyHint";
    const string key_listBook = "listBook";
    const string key_listSing = "listSing";
    const string key_listSkinship = "listSkinship";
    const string key_wearItemData = "key_WearItemData";
    const string key_buyItemData = "key_buyItemData";
    const string key_listBuyItem = "key_listBuyItem";
    const string key_listIlust = "key_listIlust";
    const string key_listMetDay = "key_listMetDay";
    const string key_listIndexOfStoredStory = "key_listIndexOfStoredStory";
    const string key_SceneData = "SceneData";
    const string key_isIntroduce = "key_isIntroduce";
    const string key_isMetIntroduce = "key_isMetIntroduce";
    const string key_currentStoredStory = "key_currentStoredStory";
    const string key_isMembershipReward = "key_isMembershipReward";
    const string key_buffPoint = "key_buffPoint";
    const string key_cutSaveData = "key_cutSaveData";
    const string key_endingSaveData = "key_endingSaveData";
    const string key_isWatchEnding = "key_isWatchEnding";

    /// <summary>
    /// Part of every storage key and the index into the look-change and default-look tables, so it
    /// must be set before anything is loaded.
    /// </summary>
    public CharacterList who;

    public string savePath = string.Empty;

    int _happyPoint;
    int _buffPoint;
    int _clothesBuffPoint;
    int _sadPoint;
    bool _isBuyHint;
    int _wearItemData;
    bool _isIntroduce;
    bool _isMetIntroduce;

    List<int> _listBook = new List<int>();
    List<int> _listSong = new List<int>();
    List<int> _listSkinship = new List<int>();
    List<string> _listMetDay = new List<string>();
    List<int> _listBuyItemData = new List<int>();

    /// <summary>
    /// Wrapper around the saved story position. It is loaded in the constructor, and
    /// SetCurrentStoredStory and DeleteStoredStory write it back under key_currentStoredStory.
    /// </summary>
    mClass<StoreDialogueDataType> _currentStoredStory = new mClass<StoreDialogueDataType>();

    mClass<SceneData> _sceneData = new mClass<SceneData>();

    /// <summary>
    /// Ending identifiers already watched, kept as strings. AddIsWatchEnding adds each one once.
    /// </summary>
    List<string> _isWatchEnding = new List<string>();

    List<int> _listCutSaveData = new List<int>();
    List<int> _listEndingSaveData = new List<int>();

    public CharacterType(CharacterList _who)
    {
        // Assigned before any load, because GetKey puts who into every key read below.
        who = _who;
        _happyPoint = MD5Prefs.mGetInt(GetKey(key_happyPoint), 0);
        _sadPoint = MD5Prefs.mGetInt(GetKey(key_sadPoint), 0);
        _isBuyHint = MD5Prefs.mGetBool(GetKey(key_isBuyHint), false);
        // With no saved list, the fields start as empty lists rather than null.
        _listBook = MD5Prefs.mGetList<int>(GetKey(key_listBook), new List<int>());
        _listSong = MD5Prefs.mGetList<int>(GetKey(key_listSing), new List<int>());
        _listSkinship = MD5Prefs.mGetList<int>(GetKey(key_listSkinship), new List<int>());
        _wearItemData = MD5Prefs.mGetInt(GetKey(key_wearItemData), 0);
        _listBuyItemData = MD5Prefs.mGetList<int>(GetKey(key_listBuyItem), new List<int>());
        _isIntroduce = MD5Prefs.mGetBool(GetKey(key_isIntroduce), false);
        _isMetIntroduce = MD5Prefs.mGetBool(GetKey(key_isMetIntroduce), false);

        // The wrapper keeps its own key and default object, and GetSceneData later stamps the
        // character number into the default object.
        _sceneData.load(GetKey(key_SceneData), new SceneData());
        _currentStoredStory.load(GetKey(key_currentStoredStory), new StoreDialogueDataType());

        _buffPoint = MD5Prefs.mGetInt(GetKey(key_buffPoint), 0);

        _listCutSaveData = MD5Prefs.mGetList<int>(GetKey(key_cutSaveData), new List<int>());
        _listEndingSaveData = MD5Prefs.mGetList<int>(GetKey(key_endingSaveData), new List<int>());

        _listMetDay = MD5Prefs.mGetList<string>(GetKey(key_listMetDay), new List<string>());
        _isWatchEnding = MD5Prefs.mGetList<string>(GetKey(key_isWatchEnding), new List<string>());
    }

    #region 행복점수

    public int happyPoint
    {
        get { return _happyPoint; }
        set
        {
            _happyPoint = value;
            MD5Prefs.mSetInt(GetKey(key_happyPoint), _happyPoint);
        }
    }

    /// <summary>
    /// Effective happiness is the saved happy point plus the saved buff point plus the live clothes
    /// bonus. For example, happy 20, buff 5 and bought sets 1 and 3 worth 3 and 4 give 32.
    /// </summary>
    public int GetHappyAndBuffPoint()
    {
        Debug.Log("해피포인트:" + _happyPoint + " , 버프포인트:" + buffPoint);
        return _happyPoint + buffPoint + clothsBuffPoint;
    }

    public int buffPoint
    {
        get { return _buffPoint; }
        set
        {
            _buffPoint = value;
            MD5Prefs.mSetInt(GetKey(key_buffPoint), _buffPoint);
        }
    }

    /// <summary>
    /// Not stored; recomputed on each read from the bought sets. Only set ids 1 to 3 count, so set
    /// 0 never adds a bonus, and the table must hold entries 1 to 3 for this character or the
    /// lookup fails.
    /// </summary>
    public int clothsBuffPoint
    {
        get
        {
            int clothsBuffPoint = 0;
            for (int i = 1; i < 4; i++)
            {
                LookChangeSetData lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][i];
                // Tests ownership by the table entry's own id rather than by the loop index.
                if (IsBuyItemData(lookChangeSetData.id))
                {
                    clothsBuffPoint += lookChangeSetData.happyPoint;
                }
            }
            return clothsBuffPoint;
        }
    }

    public int sadPoint
    {
        get { return _sadPoint; }
        set
        {
            _sadPoint = value;
            MD5Prefs.mSetInt(GetKey(key_sadPoint), _sadPoint);
        }
    }

    public bool isBuyHint
    {
        get { return _isBuyHint; }
        set
        {
            _isBuyHint = value;
            MD5Prefs.mSetBool(GetKey(key_isBuyHint), _isBuyHint);
        }
    }

    #endregion 행복점수

    #region 갤러리 해금목록

    /// <summary>
    /// Entry 0 is always unlocked. It is added to the list in memory and reaches storage only on
    /// the next save. The getter returns the live list, so changing it directly skips saving.
    /// </summary>
    public List<int> listBook
    {
        get
        {
            if (!_listBook.Contains(0))
                _listBook.Add(0);

            return _listBook;
        }
        set
        {
            _listBook = value;
            MD5Prefs.mSetList<int>(GetKey(key_listBook), _listBook);
        }
    }

    public List<int> listSong
    {
        get
        {
            if (!_listSong.Contains(0))
                _listSong.Add(0);

            return _listSong;
        }
        set
        {
            _listSong = value;
            MD5Prefs.mSetList<int>(GetKey(key_listSing), _listSong);
        }
    }

    /// <summary>
    /// Appends without a duplicate check, then assigns the list to itself through the property so
    /// the setter saves it. ItemType values other than BOOK and SONG do nothing.
    /// </summary>
    public void AddListAudioData(ItemType _type, int value)
    {
        switch (_type)
        {
            case ItemType.BOOK:
                _listBook.Add(value);
                listBook = _listBook;
                break;

            case ItemType.SONG:
                _listSong.Add(value);
                listSong = _listSong;
                break;
        }
    }

    #endregion 갤러리 해금목록

    #region 스킨쉽 해금목록

    /// <summary>
    /// Returns the live list; adding to it directly bypasses the duplicate check and the save in
    /// AddListSkinshipData.
    /// </summary>
    public List<int> GetListSkinshipData()
    {
        return _listSkinship;
    }

    /// <summary>
    /// Skinship types are stored by enum number, each at most once, and storage is rewritten only
    /// when a new one is added.
    /// </summary>
    public void AddListSkinshipData(SkinshipType _type)
    {
        int tempType = (int)_type;
        if (!_listSkinship.Contains(tempType))
        {
            _listSkinship.Add(tempType);
            MD5Prefs.mSetList<int>(GetKey(key_listSkinship), _listSkinship);
        }
    }

    #endregion 스킨쉽 해금목록
    #region 첫만남 메이데이

    public bool IsMetDay(string value)
    {
        bool _returnValue = false;
        if (_listMetDay != null)
        {
            _returnValue = _listMetDay.Contains(value);
        }

        return _returnValue;
    }

    /// <summary>
    /// Records that a story was seen. A prologue only sets the global prologue flag and records
    /// nothing else. When isEnd is set and BCSceneManager reports no Collection scene, rewards and
    /// ending handling run. Skinship unlocks and the seen marker are applied whether or not the
    /// story ended.
    /// </summary>
    public void AddListMetDay(int day, StoryType _storyType, EndingType _endingType, string value, CharacterList who, bool isEnd, bool isChargeFile)
    {
        if (_storyType == StoryType.PROLOGUE)
        {
            Singleton<SaveData>.Instance.isWatchedPrologue = true;
            return;
        }

        if (isEnd && !BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
        {
            EventSetValue(_storyType, _endingType, isChargeFile);
            switch (_storyType)
            {
                case StoryType.INTRODUCE:
                    // Goes through the SaveData character table with the who argument, which may
                    // name a different character from this instance.
                    Singleton<SaveData>.Instance.characterdata[who].isIntroduce = true;
                    break;

                case StoryType.ENDING:
                    // The ending is recorded before DeleteSceneData zeroes happyPoint.
                    // EventSetValue has already granted the membership points.
                    AddEndingSaveData(_endingType);
                    DeleteSceneData();
                    break;
            }
        }
        SetSkinShip(day, _storyType);
        AddListMetDay(value, who, day, _storyType);
    }

    /// <summary>
    /// Runs exactly the same steps as AddListMetDay above.
    /// </summary>
    public void AddListMetDay_WO_CheckMid(int day, StoryType _storyType, EndingType _endingType, string value, CharacterList who, bool isEnd, bool isChargeFile)
    {
        if (_storyType == StoryType.PROLOGUE)
        {
            Singleton<SaveData>.Instance.isWatchedPrologue = true;
            return;
        }

        if (isEnd && !BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
        {
            EventSetValue(_storyType, _endingType, isChargeFile);
            switch (_storyType)
            {
                case StoryType.INTRODUCE:
                    Singleton<SaveData>.Instance.characterdata[who].isIntroduce = true;
                    break;

                case StoryType.ENDING:
                    AddEndingSaveData(_endingType);
                    DeleteSceneData();
                    break;
            }
        }
        SetSkinShip(day, _storyType);
        AddListMetDay(value, who, day, _storyType);
    }

    /// <summary>
    /// Adds the marker once; a repeated value neither duplicates it nor rewrites storage.
    /// </summary>
    public void AddListMetDay(string _value, CharacterList _who, int _day, StoryType _storyType)
    {
        if (!_listMetDay.Contains(_value))
        {
            _listMetDay.Add(_value);
            MD5Prefs.mSetList<string>(GetKey(key_listMetDay), _listMetDay);
        }
    }

    #endregion 첫만남 메이데이

    #region 이벤트 셋팅

    /// <summary>
    /// Maps a story day to the skinship actions it unlocks. Day 1 unlocks TOUCHHEAD and TOUCHHAND,
    /// and days with no case unlock nothing. Introduce stories unlock nothing, and replaying a day
    /// is harmless because AddListSkinshipData skips duplicates.
    /// </summary>
    void SetSkinShip(int day, StoryType _storyType)
    {
        if (_storyType == StoryType.INTRODUCE)
            return;

        List<SkinshipType> _setSkinShip = new List<SkinshipType>();

        int i;
        switch (day)
        {
            case 1:
                _setSkinShip.Add(SkinshipType.TOUCHHEAD);
                _setSkinShip.Add(SkinshipType.TOUCHHAND);
                break;

            case 4:
                _setSkinShip.Add(SkinshipType.TOUCHHIP);
                break;

            case 6:
                _setSkinShip.Add(SkinshipType.HOLDHAND);
                break;

            case 8:
                _setSkinShip.Add(SkinshipType.KNEEPILLOW);
                break;

            case 10:
                _setSkinShip.Add(SkinshipType.ARMPILLOW);
                break;

            case 11:
                _setSkinShip.Add(SkinshipType.LEAN);
                break;

            case 13:
                _setSkinShip.Add(SkinshipType.HUG);
                break;

            case 15:
                _setSkinShip.Add(SkinshipType.BIRDKISS);
                break;
        }

        for (i = 0; i < _setSkinShip.Count; i++)
        {
            AddListSkinshipData(_setSkinShip[i]);
        }
    }

    /// <summary>
    /// Collects the rewards for a finished story first and applies them at the end. A happy ending
    /// gives 15 membership points plus the HAPPYENDING and SLEEP cuts. A special date gives 10
    /// happy points and its cut only when isChargeFile is true. Either party gives 10 happy points
    /// every time.
    /// </summary>
    void EventSetValue(StoryType _storyType, EndingType _endingType, bool isChargeFile)
    {
        int _setHappyPoint = 0;
        int _setMembershipPoint = 0;
        List<CutSaveType> _cutSaveList = new List<CutSaveType>();
        int i;
        switch (_storyType)
        {
            case StoryType.DATE1:
                Debug.Log("isChargeFile : " + isChargeFile);
                if (isChargeFile)
                    _cutSaveList.Add(CutSaveType.DATE1);
                break;

            case StoryType.DATE2:
                Debug.Log("isChargeFile : " + isChargeFile);
                if (isChargeFile)
                    _cutSaveList.Add(CutSaveType.DATE2);
                break;

            case StoryType.SPECIALDATE:
                if (isChargeFile)
                {
                    _setHappyPoint = 10;
                    _cutSaveList.Add(CutSaveType.SPECIALDATE);
                }
                break;

            case StoryType.PARTY1:
                _setHappyPoint = 10;
                break;

            case StoryType.PARTY2:
                _setHappyPoint = 10;
                break;

            case StoryType.ENDING:

                switch (_endingType)
                {
                    case EndingType.SAD:
                        _setMembershipPoint += 10;
                        break;

                    case EndingType.HAPPY:
                        _setMembershipPoint += 15;
                        _cutSaveList.Add(CutSaveType.HAPPYENDING);
                        _cutSaveList.Add(CutSaveType.SLEEP);
                        break;

                    case EndingType.NORMAL:
                        _setMembershipPoint += 5;
                        _cutSaveList.Add(CutSaveType.SLEEP);
                        break;
                }
                break;
        }

        // Goes through the happyPoint property so the new total is saved.
        if (_setHappyPoint != 0)
            happyPoint += _setHappyPoint;
        if (_setMembershipPoint != 0)
            Singleton<SaveData>.Instance.membershipPoint += _setMembershipPoint;
        if (_cutSaveList.Count > 0)
        {
            for (i = 0; i < _cutSaveList.Count; i++)
            {
                AddCutSaveData(_cutSaveList[i]);
            }
        }
    }

    #endregion 이벤트 셋팅

    #region 룩 체인지

    /// <summary>
    /// Id of the outfit set being worn. ChangeItemData sets it to 0 when the current set is taken
    /// off.
    /// </summary>
    public int wearItemData
    {
        get
        {
            return _wearItemData;
        }
        set
        {
            _wearItemData = value;
            MD5Prefs.mSetInt(GetKey(key_wearItemData), _wearItemData);
        }
    }

    /// <summary>
    /// Eyebrow and face always come from the character's default look. Other parts come from the
    /// worn set, or from _setId when it is zero or more. For example, with _setId -1 and
    /// wearItemData 2, BODY returns set 2's bodyId. Types without a case return 0.
    /// </summary>
    public int GetLookChangeItemValue(LookChangeItemType dKey, int _setId = -1)
    {
        int _value = 0;
        if (dKey == LookChangeItemType.EYEBROW || dKey == LookChangeItemType.FACE)
        {
            _value = GetDefaultId(dKey);
        }
        else
        {
            LookChangeSetData _lookChangeSetData;
            if (_setId < 0)
            {
                _lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][wearItemData];
            }
            else
            {
                _lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][_setId];
            }

            switch (dKey)
            {
                case LookChangeItemType.BODY:
                    _value = _lookChangeSetData.bodyId;
                    break;

                case LookChangeItemType.HAIR:
                    _value = _lookChangeSetData.hairId;
                    break;

                case LookChangeItemType.ACC:
                    _value = _lookChangeSetData.accId;
                    break;

                case LookChangeItemType.ACC2:
                    _value = _lookChangeSetData.acc2Id;
                    break;
            }
        }
        return _value;
    }

    /// <summary>
    /// Selecting the set already worn takes it off and returns to set 0. Selecting any other set
    /// wears it, and the first selection also records it as bought. The change sound plays only
    /// once Main.mMainStartFlag is set.
    /// </summary>
    public void ChangeItemData(int _index)
    {
        if (wearItemData == _index)
        {
            wearItemData = 0;
        }
        else
        {
            // Membership points for a set are granted only on its first selection, because the id
            // is saved into the bought list right after.
            if (!_listBuyItemData.Contains(_index))
            {
                GetPointForBuyItem(_index);
                _listBuyItemData.Add(_index);
                MD5Prefs.mSetList<int>(GetKey(key_listBuyItem), _listBuyItemData);
            }
            wearItemData = _index;
        }

        if (Main.mMainStartFlag) Singleton<BaseSingleton>.Instance.SoundPlay("change", SettingSoundType.EFFECT, false);
    }

    /// <summary>
    /// Adds the set's table membershipPoint to the global SaveData total.
    /// </summary>
    void GetPointForBuyItem(int _index)
    {
        LookChangeSetData _lookChaingeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][_index];
        Singleton<SaveData>.Instance.membershipPoint += _lookChaingeSetData.membershipPoint;
        Debug.LogError("해피포인트 : " + happyPoint + "  , 멤버십 : " + Singleton<SaveData>.Instance.membershipPoint);
    }

    public bool IsBuyItemData(int _index)
    {
        bool _returnValue = false;
        if (_listBuyItemData.Contains(_index))
        {
            _returnValue = true;
        }

        return _returnValue;
    }

    /// <summary>
    /// Reads the per-character default look by the character's enum number. ACC2 and other types
    /// without a case return 0.
    /// </summary>
    int GetDefaultId(LookChangeItemType _itemType)
    {
        int _returnValue = 0;
        LookDefaultData _lookDefaultData = Singleton<GetXmlData>.Instance.listLookDefaultData[(int)who];
        switch (_itemType)
        {
            case LookChangeItemType.HAIR:
                _returnValue = _lookDefaultData.hair;
                break;

            case LookChangeItemType.FACE:
                _returnValue = _lookDefaultData.face;
                break;

            case LookChangeItemType.EYEBROW:
                _returnValue = _lookDefaultData.eyebrow;
                break;

            case LookChangeItemType.BODY:
                _returnValue = _lookDefaultData.body;
                break;

            case LookChangeItemType.ACC:
                _returnValue = _lookDefaultData.acc;
                break;
        }

        return _returnValue;
    }

    #endregion 룩 체인지

    #region 저장된 스토리

    public StoreDialogueDataType GetCurrentStoredStory()
    {
        // SetCurrentStoredStory edits the object returned here and then saves it back.
        return _currentStoredStory.getClass();
    }

    public void SetCurrentStoredStory(string _fileName, int _day, int _choiceType, int _storyIdx, string _bgm, string _bgImg)
    {
        StoreDialogueDataType _setData = GetCurrentStoredStory();
        _setData.fileName = _fileName;
        _setData.day = _day;
        _setData.choiceType = _choiceType;
        _setData.storyIdx = _storyIdx;
        // A null bgm or bgImg keeps the previously saved value instead of clearing it.
        if (_bgm != null)
            _setData.bgm = _bgm;
        if (_bgImg != null)
            _setData.bgImg = _bgImg;
        _currentStoredStory.setClass(_setData, GetKey(key_currentStoredStory));
    }

    private void DeleteStoredStory()
    {
        // Replacing the data with a fresh default object is what counts as clearing the saved
        // story.
        _currentStoredStory.setClass(new StoreDialogueDataType(), GetKey(key_currentStoredStory));
    }

    #endregion 저장된 스토리

    #region 자기소개

    /// <summary>
    /// Setting this also marks isMetIntroduce the first time. Setting it back to false, as
    /// DeleteSceneData does, leaves isMetIntroduce true.
    /// </summary>
    public bool isIntroduce
    {
        get
        {
            return _isIntroduce;
        }
        set
        {
            _isIntroduce = value;
            MD5Prefs.mSetBool(GetKey(key_isIntroduce), _isIntroduce);
            if (!isMetIntroduce)
                isMetIntroduce = true;
        }
    }

    public bool isMetIntroduce
    {
        get
        {
            return _isMetIntroduce;
        }
        set
        {
            _isMetIntroduce = value;
            MD5Prefs.mSetBool(GetKey(key_isMetIntroduce), _isMetIntroduce);
        }
    }

    #endregion 자기소개

    #region Scene 데이터

    /// <summary>
    /// A who of 0 means the scene data has not been assigned yet. The character number is written
    /// in and saved before the data is returned.
    /// </summary>
    public SceneData GetSceneData()
    {
        if (_sceneData.getClass().who == 0)
        {
            SceneData _temp = _sceneData.getClass();
            _temp.who = (int)who;
            _sceneData.setClass(_temp, GetKey(key_SceneData));
        }
        return _sceneData.getClass();
    }

    /// <summary>
    /// The select and sleep flags can only be switched on here. isDoEnterStory is overwritten by
    /// its argument, which defaults to false. Advancing the day clears all three flags, so
    /// ChangeSceneData(true) gives day+1 with every flag false.
    /// </summary>
    public void ChangeSceneData(bool _isDayPlus = false, bool _isChangeDoSelect = false, bool _isChangeDoSleep = false, bool _isDoEnterStory = false)
    {
        SceneData _setData = GetSceneData();
        if (_isChangeDoSelect)
        {
            _setData.isDoSelect = true;
        }
        if (_isChangeDoSleep)
        {
            _setData.isDoSleep = true;
        }
        _setData.isDoEnterStory = _isDoEnterStory;

        if (_isDayPlus)
        {
            _setData.day++;
            _setData.isDoSelect = false;
            _setData.isDoSleep = false;
            _setData.isDoEnterStory = false;
        }
        _sceneData.setClass(_setData, GetKey(key_SceneData));
    }

    #endregion Scene 데이터

    #region 엔딩 확인 데이터

    /// <summary>
    /// Each ending identifier is stored once; repeats neither duplicate it nor rewrite storage.
    /// </summary>
    public bool IsWatchEnding(string value)
    {
        return _isWatchEnding.Contains(value);
    }

    public void AddIsWatchEnding(string value)
    {
        if (!_isWatchEnding.Contains(value))
        {
            _isWatchEnding.Add(value);
            MD5Prefs.mSetList<string>(GetKey(key_isWatchEnding), _isWatchEnding);
        }
    }

    #endregion 엔딩 확인 데이터

    #region 엔딩 처리

    /// <summary>
    /// Ends a playthrough. It saves fresh scene data, clears the introduce flag, makes ME the
    /// current character, unmarks the prologue, zeroes happyPoint, clears the stored story and sets
    /// the flag for switching characters. buffPoint, purchases, gallery, cuts and endings are kept.
    /// </summary>
    public void DeleteSceneData()
    {
        _sceneData.setClass(new SceneData(), GetKey(key_SceneData));
        Singleton<SaveData>.Instance.characterdata[who].isIntroduce = false;
        Singleton<SaveData>.Instance.who = CharacterList.ME;
        Singleton<SaveData>.Instance.isWatchedPrologue = false;
        happyPoint = 0;
        DeleteStoredStory();
        Singleton<SaveData>.Instance.waitChangeCharacterAfterEnding = true;
    }

    /// <summary>
    /// Cut and ending types are stored by enum number, each once. CountEndingSaveData therefore
    /// counts distinct ending types.
    /// </summary>
    public void AddCutSaveData(CutSaveType value)
    {
        if (!_listCutSaveData.Contains((int)value))
        {
            _listCutSaveData.Add((int)value);
            MD5Prefs.mSetList<int>(GetKey(key_cutSaveData), _listCutSaveData);
        }
    }

    public bool IsHasCutData(CutSaveType value)
    {
        return _listCutSaveData.Contains((int)value);
    }

    public void AddEndingSaveData(EndingType value)
    {
        if (!_listEndingSaveData.Contains((int)value))
        {
            _listEndingSaveData.Add((int)value);
            MD5Prefs.mSetList<int>(GetKey(key_endingSaveData), _listEndingSaveData);
        }
    }

    public bool IsHasEndingSaveData(EndingType value)
    {
        return _listEndingSaveData.Contains((int)value);
    }

    public int CountEndingSaveData()
    {
        return _listEndingSaveData.Count;
    }

    #endregion 엔딩 처리

    /// <summary>
    /// The enum formats by its name, so the key is "CharacterType_", the character name, "_" and
    /// the suffix. key_wearItemData therefore ends in "_key_WearItemData".
    /// </summary>
    string GetKey(string key)
    {
        return string.Format("CharacterType_{0}_{1}", who, key);
    }
}

public class DialogueMessage
{
    public int who = 1;
    public string message = string.Empty;
}

public class LookChangeData
{
    public int id = -1;
    public string name = string.Empty;
    public LookChangeItemType type;
    public string imageName = string.Empty;
    public CharacterList character;
    public bool isSet;
    public bool isDefault;

    public float posX;
    public float posY;
}

/// <summary>
/// Row of the outfit-set table. happyPoint feeds clothsBuffPoint for sets 1 to 3, and
/// membershipPoint is granted on first purchase.
/// </summary>
public class LookChangeSetData
{
    public int id = -1;
    public string name = string.Empty;
    public long price;
    public int bodyId = -1, hairId = -1, accId = -1, acc2Id = -1;
    public int happyPoint;
    public int membershipPoint;
    public string iconImageName;
    public CharacterList who;
}

/// <summary>
/// Default look per character, read by GetDefaultId by enum number.
/// </summary>
public class LookDefaultData
{
    public CharacterList character;
    public int hair, face, eyebrow, body, acc;
}

public class NameType
{
    public string firstName = string.Empty, secondName = string.Empty, codeNumber = string.Empty;

    /// <summary>
    /// English puts secondName first with a space; other languages join firstName and secondName
    /// directly. With "A" and "B" this gives "B A" or "AB".
    /// </summary>
    public string GetFullName()
    {
        if (Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
            return string.Format("{1} {0}", firstName, secondName);
        else
            return string.Format("{0}{1}", firstName, secondName);
    }

    public string GetCodeString()
    {
        return string.Format("(Code No.{0})", codeNumber);
    }
}
