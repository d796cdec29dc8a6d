/*
 * Keeps the player's saved state in memory and mirrors changes to persistent storage through
 * SaveDataType.MD5Prefs, under the string keys declared at the top. Init must run first: it reads
 * every key straight into the backing fields, bypassing the setters so that loading neither writes
 * back nor raises events. After that, most property setters update their field and write it back
 * at once. Money is instead read from and written to storage on every access. The list-based flags
 * (events joined, shares, premium purchases, hidden popups) are changed in memory and then saved
 * as a whole list. Money and membership changes are announced through the static ChangeMoney and
 * ChangeMembership events, and the daily check in isFirstAttenToday resets the video counter that
 * IsCanShowVideo limits.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Globalization;

public class SaveData : Singleton<SaveData>
{
    #region Define Key
    /// <summary>
    /// Saved data is found by these string values, not by the constant names. Renaming a constant
    /// is harmless, but changing a value leaves earlier saves unreadable under the new key. Some
    /// values differ from their constant's name, as with key_DontGetReviewReward.
    /// </summary>
    private const string key_SceneData = "SceneData";
    private const string key_DialogueStoreData = "DialogueStoreData";
    private const string key_LookChangeData = "LookChangeData";
    private const string key_UserName = "UserName";
    private const string key_MembershipPoint = "MembershipPoint";
    private const string key_StoredStoryData = "StoredStoryData";
    private const string key_Introduce = "Introduce";
    private const string key_Money = "Money";
    private const string key_Who = "key_Who";
    private const string key_membershipGrade = "key_membershipGrade";
    private const string key_isDontGetMembership = "key_isDontGetMembership";
    private const string key_soundVolume = "key_soundVolume";
    private const string key_userId = "key_userId";
    private const string key_isDownload = "key_isDownload";
    private const string key_IsWatchedPrologue = "key_IsWatchedPrologue";
    private const string key_IsMetPrologue = "key_IsMetPrologue";
    private const string key_IsFrontAd = "key_IsFrontAd";
    private const string key_numberOfVideo = "key_numberOfVideo";
    private const string key_waitChangeCharacterAfterEnding = "key_waitChangeCharacterAfterEnding";
    private const string key_listIsJoinEvent = "key_listIsJoinEvent";
    private const string key_attendTime = "key_attendTime";
    private const string key_isReview = "key_isReview";
    private const string key_DontGetReviewReward = "key_DontAchiveReviewReward";
    private const string key_IsShareImage = "key_IsShareImage";
    private const string key_IsShareMemership = "key_IsShareMemership";
    private const string key_IsShareLookChange = "key_IsShareLookChange";
    private const string key_isBuyPremium = "key_isBuyPremium";
    private const string key_isNViewToday = "key_isNViewToday";
    #endregion

    #region variables
    /// <summary>
    /// Backing fields hold the values loaded by Init. Each one is written back by its property
    /// setter.
    /// </summary>
    private CharacterList _who;
    private long _membershipPoint;
    private MembershipGrade _membershipGrade;
    private bool _isDontGetMembershipReward;
    private string _userId;
    private int _resourceDownloadVersion;
    private bool _isWatchedPrologue;
    private bool _isMetPrologue;
    private bool _isFrontAd;
    private int _numberOfVideo;
    private bool _waitChangeCharacterAfterEnding;
    private DateTime _attendTime;
    private bool _isReview;
    private bool _dontGetReviewReward;
    #endregion

    #region accessor
    /// <summary>
    /// Both events start with an empty delegate, so invoking them with no subscribers does not
    /// throw a null reference.
    /// </summary>
    public static event Action<long> ChangeMoney = delegate { };
    public static event Action<MembershipGrade> ChangeMembership = delegate { };

    /// <summary>
    /// Stored as the enum's integer value. Init reads it back with a default of 0 when nothing has
    /// been saved.
    /// </summary>
    public CharacterList who
    {
        get
        {
            return _who;
        }
        set
        {
            _who = value;
            SaveDataType.MD5Prefs.mSetInt(key_Who, (int)_who);
        }
    }
    #endregion

    #region Look Change
    private List<string> _lookChangeData = new List<string>();
    /// <summary>
    /// The getter hands out the list object itself, so adding to it changes memory only. The data
    /// is persisted only when a list is assigned through the setter.
    /// </summary>
    public List<string> lookChangeData
    {
        get
        {
            return Instance._lookChangeData;
        }
        set
        {
            _lookChangeData = value;
            SaveDataType.MD5Prefs.mSetList<string>(key_LookChangeData, _lookChangeData);
        }
    }
    #endregion

    #region 캐릭터 데이터
    /// <summary>
    /// Init fills this dictionary with Add for the CharacterList values 1 through 6. A second Init
    /// call would therefore throw on the duplicate keys.
    /// </summary>
    public Dictionary<CharacterList, CharacterType> characterdata = new Dictionary<CharacterList, CharacterType>();
    #endregion

    #region 멤버쉽 정보
    /// <summary>
    /// The point is saved as a decimal string. A new value is accepted only while the current grade
    /// is below the last MembershipGrade value and the current stored point is at most the
    /// limitPoint of the grade-limit entry at the last enum index. An accepted value then
    /// recalculates the grade.
    /// </summary>
    public long membershipPoint
    {
        get
        {
            return _membershipPoint;
        }
        set
        {
            if(System.Enum.GetValues(typeof(MembershipGrade)).Length > (int)membershipGrade+1 && Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[System.Enum.GetValues(typeof(MembershipGrade)).Length-1].limitPoint >= _membershipPoint)
            {
                _membershipPoint = value;
                SaveDataType.MD5Prefs.mSetString(key_MembershipPoint, _membershipPoint.ToString());

                CalculationMembershipGrade(_membershipPoint);

            }


        }
    }

    /// <summary>
    /// Walks the whole grade-limit list and keeps the grade of the last entry whose limitPoint is
    /// at or below the point, starting from GREEN. For example, with limits 0, 100 and 300 in that
    /// order, 150 points matches the first two entries and ends on the grade of the 100 entry. The
    /// grade is assigned through the property, so the event and the reward flag fire only on a real
    /// change.
    /// </summary>
    void CalculationMembershipGrade(long point)
    {
        MembershipGrade finalGrade = MembershipGrade.GREEN;

        for (int i = 0; i < Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count; i++)
        {
            if (Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[i].limitPoint <= point)
            {
                finalGrade = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[i].grade;
            }
        }

        membershipGrade = finalGrade;

    }

    public MembershipGrade membershipGrade
    {
        get
        {
            return _membershipGrade;
        }
        set
        {
            // Values of 5 or more are ignored. A real change marks a membership reward as pending
            // (saved) and raises ChangeMembership before the save.
            if(_membershipGrade != value && (int)value < 5)
            {
                _membershipGrade = value;
                isDontGetMembershipReward = true;

                ChangeMembership(_membershipGrade);

                SaveDataType.MD5Prefs.mSetString(key_membershipGrade, _membershipGrade.ToString());
            }
        }
    }

    /// <summary>
    /// Set to true by every real grade change. It is persisted at once so the pending reward
    /// survives a restart.
    /// </summary>
    public bool isDontGetMembershipReward
    {
        get
        {
            return _isDontGetMembershipReward;
        }
        set
        {
            _isDontGetMembershipReward = value;
            SaveDataType.MD5Prefs.mSetBool(key_isDontGetMembership, _isDontGetMembershipReward);
        }
    }
    #endregion

    #region 유저 이름
    SaveDataType.mClass<NameType> _userName = new SaveDataType.mClass<NameType>();
    public delegate void CALLBACK(NameRespond respond);
    /// <summary>
    /// Each read calls load with the user-name key before returning the class, so the value comes
    /// from the stored copy at every access.
    /// </summary>
    NameType userName {

        get {
            _userName.load(key_UserName, null);
            return _userName.getClass();
        }
        set {
            _userName.setClass(value, key_UserName);
        }
    }
    public NameType GetUserName() { return userName; }
    /// <summary>
    /// Picks the validation rule by the language in BaseSingleton.mLang: English allows up to 12
    /// characters per name part, any other language up to 8.
    /// </summary>
    public void SetUserName(NameType value, CALLBACK _callback) {
        if(Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
        {
            SetUserName_For_English(value, _callback);
        }
        else
        {
            SetUserName_For_Other(value, _callback);
        }
    }

    /// <summary>
    /// The callback is always invoked synchronously with the outcome. NULL means a part is empty
    /// and NUMBER means a part is too long; in both cases nothing is saved. Only an OK result
    /// assigns a fresh code number and stores the name. Both parts must be non-null, because the
    /// empty check does not catch null before Length is read.
    /// </summary>
    public void SetUserName_For_English(NameType value, CALLBACK _callback)
    {

        NameRespond _respond = NameRespond.OK;

        if (value.firstName == "" || value.secondName == "")
        {
            _respond = NameRespond.NULL;
        }
        else if (value.firstName.Length > 12 || value.secondName.Length > 12)
        {
            _respond = NameRespond.NUMBER;
        }
        else
        {
            _respond = NameRespond.OK;
            value.codeNumber = SetUserNumber(userName);
            userName = value;
        }

        _callback(_respond);
    }

    public void SetUserName_For_Other(NameType value, CALLBACK _callback)
    {

        NameRespond _respond = NameRespond.OK;

        if (value.firstName == "" || value.secondName == "")
        {
            _respond = NameRespond.NULL;
        }
        else if (value.firstName.Length > 8 || value.secondName.Length > 8)
        {
            _respond = NameRespond.NUMBER;
        }
        else
        {
            _respond = NameRespond.OK;
            value.codeNumber = SetUserNumber(userName);
            userName = value;
        }

        _callback(_respond);
    }

    /// <summary>
    /// OK means the name was stored. NULL means an empty part. NUMBER means a part exceeded the
    /// length limit.
    /// </summary>
    public enum NameRespond
    {
        OK, NULL, NUMBER
    }

    /// <summary>
    /// Deletes the stored name, then reloads with a new empty NameType as the fallback value.
    /// </summary>
    public void ResetUserName() {
        SaveDataType.MD5Prefs.mDeleteKey(key_UserName);
        _userName.load(key_UserName, new NameType());
    }

    /// <summary>
    /// Builds a seven-character code. Position 1 is a random capital letter, since Range(0, 26)
    /// yields 0 to 25, which maps onto 'A' to 'Z'. Every other position is a digit from Range(0,
    /// 10), which yields 0 to 9. The result is shaped like 3K50172.
    /// </summary>
    private string SetUserNumber(NameType value)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < 7; i++)
        {
            if (i == 1)
            {
                sb.Append((char)('A' + UnityEngine.Random.Range(0, 26)));
            }
            else
            {
                sb.Append(UnityEngine.Random.Range(0, 10));
            }

        }

        return sb.ToString();
    }

    #endregion

    #region 잔액
    /// <summary>
    /// Money is stored as a string and parsed on every read, with a default of "0". This means the
    /// getter throws if the stored text is not a valid long.
    /// </summary>
    public long money
    {
        get
        {
            return long.Parse(SaveDataType.MD5Prefs.mGetString(key_Money, "0"));
        }
        set
        {

            // The old value is read before the write so the difference can be reported. For
            // example, going from 100 to 250 reports +150. Setting the same value writes but
            // raises no event.
            long prev = long.Parse(SaveDataType.MD5Prefs.mGetString(key_Money, "0"));

            SaveDataType.MD5Prefs.mSetString(key_Money, value.ToString());

            if(value != prev)
            {
                long _gap = value - prev;
                StartCoroutine(AlarmChangeMoney(_gap));
            }

        }
    }

    /// <summary>
    /// Runs as a coroutine on this component. It waits 0.3 seconds and then raises ChangeMoney with
    /// the signed difference, not the new total.
    /// </summary>
    IEnumerator AlarmChangeMoney(long _gap)
    {
        yield return new WaitForSeconds(0.3f);

        ChangeMoney(_gap);
    }
    #endregion

    #region 볼륨
    List<float> _soundVolume = new List<float>();
    /// <summary>
    /// The list is indexed by the enum's integer value. Init's default holds three entries, so any
    /// type whose value is 3 or higher, or a shorter saved list, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public float GetSoundVolume(SettingSoundType _type)
    {
        return _soundVolume[(int)_type];
    }
    /// <summary>
    /// Stores and persists the value without touching the audio categories.
    /// </summary>
    public void SetSoundVolume(SettingSoundType _type, float value)
    {
        _soundVolume[(int)_type] = value;

        SaveDataType.MD5Prefs.mSetList<float>(key_soundVolume, _soundVolume);
    }

    public float GetSoundVolumeValue(SettingSoundType _type)
    {
        return _soundVolume[(int)_type];
    }

    public void SetSoundVolumeValue(SettingSoundType _type, float value)
    {
        _soundVolume[(int)_type] = value;

        AudioController.GetCategory(_type.ToString()).Volume = value;

        // Unlike SetSoundVolume, this also applies the value to the audio category. It persists
        // the whole list under key_soundVolume, the key Init loads.
        SaveDataType.MD5Prefs.mSetList<float>(key_soundVolume, _soundVolume);
    }
    #endregion

    #region 리소스 다운로드

    public string userId
    {
        get
        {
            return _userId;
        }
        set
        {
            _userId = value;
            SaveDataType.MD5Prefs.mSetString(key_userId, _userId);
        }
    }
    public int resourceDownloadVersion_Last = 2;

    /// <summary>
    /// Persisted under key_isDownload, which Init reads back with a default of 0.
    /// </summary>
    public int resourceDownlodeVersion
    {
        get
        {
            return _resourceDownloadVersion;
        }
        set
        {
            _resourceDownloadVersion = value;
            SaveDataType.MD5Prefs.mSetInt(key_isDownload, _resourceDownloadVersion);
        }
    }

    #endregion

    #region 이벤트 프롤로그

    /// <summary>
    /// Setting this to true also sets isMetPrologue, so having watched the prologue implies having
    /// met it.
    /// </summary>
    public bool isWatchedPrologue
    {
        get
        {
            return _isWatchedPrologue;
        }
        set
        {
            _isWatchedPrologue = value;
            SaveDataType.MD5Prefs.mSetBool(key_IsWatchedPrologue, _isWatchedPrologue);
            if(value == true)
            {
                isMetPrologue = true;
            }
        }
    }

    /// <summary>
    /// Latches: once true, later assignments are ignored, because the setter acts only while the
    /// field is still false.
    /// </summary>
    public bool isMetPrologue
    {
        get
        {
            return _isMetPrologue;
        }
        set
        {
            if(_isMetPrologue == false)
            {
                _isMetPrologue = value;
                SaveDataType.MD5Prefs.mSetBool(key_IsMetPrologue, _isMetPrologue);
            }
        }
    }

    /// <summary>
    /// Latches the same way as isMetPrologue. After the first true, the flag stays true.
    /// </summary>
    public bool isFrontAd
    {
        get
        {
            return _isFrontAd;
        }
        set
        {
            if(_isFrontAd == false)
            {
                _isFrontAd = value;
                SaveDataType.MD5Prefs.mSetBool(key_IsFrontAd, _isFrontAd);
            }

        }
    }

    public int numberOfVideo
    {
        get
        {
            return _numberOfVideo;
        }
        set
        {
            _numberOfVideo = value;
            SaveDataType.MD5Prefs.mSetInt(key_numberOfVideo, _numberOfVideo);
        }
    }

    /// <summary>
    /// Allows a video while the counter is below 5. The counter counts up through PlusNumberOfVideo
    /// and returns to 0 when isFirstAttenToday sees a new day.
    /// </summary>
    public bool IsCanShowVideo()
    {
        bool canShow = false;

        if (numberOfVideo < 5)
        {
            canShow = true;
        }

        return canShow;
    }

    public void PlusNumberOfVideo()
    {
        Debug.LogError("비디오 넘버 올리기 전 : " + numberOfVideo);
        ++numberOfVideo;
        Debug.LogError("비디오 넘버 올린 후 : " + numberOfVideo);
    }

    public void InitNumberOfVideo()
    {
        Debug.LogError("비디오 넘버 초기화 전 : " + numberOfVideo);
        numberOfVideo = 0;
        Debug.LogError("비디오 넘버 초기화 후 : " + numberOfVideo);
    }

    /// <summary>
    /// Loads every saved field straight into the Instance fields, using a default wherever a key is
    /// missing. The grade is saved as the enum name but parsed with Enum.Parse, so the default "0"
    /// also parses, as numeric value 0.
    /// </summary>
    public void Init()
    {
        Instance._userName.load(key_UserName, null);
        for(int i = 1; i < 7; i++)
        {
            Instance.characterdata.Add((CharacterList)i, new CharacterType((CharacterList)i));
        }

        Instance._who = (CharacterList)(SaveDataType.MD5Prefs.mGetInt(key_Who, 0));

        Instance._lookChangeData = SaveDataType.MD5Prefs.mGetList<string>(key_LookChangeData, new List<string>());

        Instance._membershipPoint = long.Parse(SaveDataType.MD5Prefs.mGetString(key_MembershipPoint, 0.ToString()));
        Instance._membershipGrade = (MembershipGrade)Enum.Parse(typeof(MembershipGrade), SaveDataType.MD5Prefs.mGetString(key_membershipGrade, 0.ToString())); 
        Instance._isDontGetMembershipReward = SaveDataType.MD5Prefs.mGetBool(key_isDontGetMembership, false);

        Instance._userId = SaveDataType.MD5Prefs.mGetString(key_userId, null);

        Instance._resourceDownloadVersion = SaveDataType.MD5Prefs.mGetInt(key_isDownload, 0);

        Instance._isWatchedPrologue = SaveDataType.MD5Prefs.mGetBool(key_IsWatchedPrologue, false);
        Instance._isMetPrologue = SaveDataType.MD5Prefs.mGetBool(key_IsMetPrologue, false);
        Instance._isFrontAd = SaveDataType.MD5Prefs.mGetBool(key_IsFrontAd, false);
        Instance._numberOfVideo = SaveDataType.MD5Prefs.mGetInt(key_numberOfVideo, 0);
        Instance._waitChangeCharacterAfterEnding = SaveDataType.MD5Prefs.mGetBool(key_waitChangeCharacterAfterEnding, false);
        Instance._listIsJoinEvent = SaveDataType.MD5Prefs.mGetList<int>(key_listIsJoinEvent, new List<int>());
        // With no saved value, this uses the current time, so the first day is not treated as a
        // new day. The date is written and read in the invariant culture, so a change of the
        // device's locale still reads it.
        Instance._attendTime = Convert.ToDateTime(SaveDataType.MD5Prefs.mGetString(key_attendTime, Singleton<TimeManager>.Instance.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

        Instance._isReview = SaveDataType.MD5Prefs.mGetBool(key_isReview, false);
        Instance._dontGetReviewReward = SaveDataType.MD5Prefs.mGetBool(key_DontGetReviewReward, false);
        
        // Default volumes are used until SetSoundVolume or SetSoundVolumeValue first saves the
        // list.
        Instance._soundVolume = SaveDataType.MD5Prefs.mGetList<float>(key_soundVolume, new List<float>() { 1, 0.8f, 1 });

        Instance._isShareImage = SaveDataType.MD5Prefs.mGetList<string>(key_IsShareImage, new List<string>());
        Instance._isShareLookChange = SaveDataType.MD5Prefs.mGetList<string>(key_IsShareLookChange, new List<string>());
        Instance._isShareMembership = SaveDataType.MD5Prefs.mGetList<string>(key_IsShareMemership, new List<string>());

        Instance._isBuyPremium = SaveDataType.MD5Prefs.mGetList<string>(key_isBuyPremium, new List<string>());
        Instance._isNViewToday = SaveDataType.MD5Prefs.mGetList<string>(key_isNViewToday, new List<string>());
    }

    public bool waitChangeCharacterAfterEnding
    {
        get
        {
            return _waitChangeCharacterAfterEnding;
        }
        set
        {
            _waitChangeCharacterAfterEnding = value;
            SaveDataType.MD5Prefs.mSetBool(key_waitChangeCharacterAfterEnding, _waitChangeCharacterAfterEnding);
        }
    }

    /// <summary>
    /// Membership in the list is tested by the enum's integer value.
    /// </summary>
    public bool GetIsJoinEvent(ChargeEventType _type)
    {
        return this._listIsJoinEvent.Contains((int)_type);
    }

    List<int> _listIsJoinEvent = new List<int>();

    /// <summary>
    /// Appends without checking for an existing entry, so repeat calls store duplicates.
    /// GetIsJoinEvent still returns true either way.
    /// </summary>
    public void SetIsJoinEvent(ChargeEventType _type)
    {
        this._listIsJoinEvent.Add((int)_type);

        SaveDataType.MD5Prefs.mSetList<int>(key_listIsJoinEvent, this._listIsJoinEvent);
    }

    /// <summary>
    /// If nothing has been saved yet, the getter stores the current TimeManager time and returns
    /// it. Until the setter assigns a new time, this makes the first check see today.
    /// </summary>
    public DateTime attendTime
    {
        get
        {
            if (!SaveDataType.MD5Prefs.mHasKey(key_attendTime))
            {
                _attendTime = Singleton<TimeManager>.Instance.Now;
                SaveDataType.MD5Prefs.mSetString(key_attendTime, _attendTime.ToString(CultureInfo.InvariantCulture));
            }
            return _attendTime;
        }
        set
        {
            _attendTime = value;
            SaveDataType.MD5Prefs.mSetString(key_attendTime, _attendTime.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Compares the day, month and year separately. For example, day 31 of one month against day 31
    /// of the next differs only in month and still counts as a new day. On a new day it also resets
    /// the video counter, but it does not update attendTime itself.
    /// </summary>
    public bool isFirstAttenToday()
    {
        bool result = false;

        if (attendTime.Day != Singleton<TimeManager>.Instance.Now.Day || attendTime.Month != Singleton<TimeManager>.Instance.Now.Month || attendTime.Year != Singleton<TimeManager>.Instance.Now.Year)
        {
            result = true;
            InitNumberOfVideo();
        }


        return result;
    }

    public bool isReview
    {
        get
        {
            return _isReview;
        }
        set
        {
            _isReview = value;
            SaveDataType.MD5Prefs.mSetBool(key_isReview, _isReview);
        }
    }

    public bool dontGetReviewReward
    {
        get
        {
            return _dontGetReviewReward;
        }
        set
        {
            _dontGetReviewReward = value;
            SaveDataType.MD5Prefs.mSetBool(key_DontGetReviewReward, _dontGetReviewReward);
        }
    }
    #endregion

    #region 이미지 SNS공유
    /// <summary>
    /// Each list records names that have been shared. They are loaded in Init and saved whole after
    /// each addition.
    /// </summary>
    List<string> _isShareImage = new List<string>();
    List<string> _isShareMembership = new List<string>();
    List<string> _isShareLookChange = new List<string>();

    public bool IsShareImage(string name)
    {
        return _isShareImage.Contains(name);
    }

    /// <summary>
    /// Names are appended even if already present. Contains still answers correctly.
    /// </summary>
    public void AddIsShareImage(string name)
    {
        _isShareImage.Add(name);
        SaveDataType.MD5Prefs.mSetList<string>(key_IsShareImage, _isShareImage);
    }


    public bool IsShareMembership(string name)
    {
        return _isShareMembership.Contains(name);
    }

    public void AddIsShareMembership(string name)
    {
        _isShareMembership.Add(name);
        SaveDataType.MD5Prefs.mSetList<string>(key_IsShareMemership, _isShareMembership);
    }
    public bool IsShareLookChange(string name)
    {
        return _isShareLookChange.Contains(name);
    }

    public void AddIsShareLookChange(string name)
    {
        _isShareLookChange.Add(name);
        SaveDataType.MD5Prefs.mSetList<string>(key_IsShareLookChange, _isShareLookChange);
    }
    #endregion

    #region 프리미엄 구매

    List<string> _isBuyPremium = new List<string>();

    /// <summary>
    /// Coin types are checked against the stored names. PAJAMA ignores the stored list and returns
    /// true if BaseSingleton reports item 1 bought for any of the CharacterList values 1 through 5.
    /// Any other type returns false.
    /// </summary>
    public bool IsBuyPremium(PremiumType _type)
    {
        bool result = false;

        switch (_type)
        {
            case PremiumType.BIGCOIN:
            case PremiumType.SMALLCOIN:
                result = _isBuyPremium.Contains(_type.ToString());
                break;
            case PremiumType.PAJAMA:
                //잠옷 룩채인지인지 확인. 잠옷테마 구매했는지 확인
                for (int i = 1; i < 6; ++i)
                {
                    bool isBuy = Singleton<BaseSingleton>.Instance.isBuyLookChangeItem((CharacterList)i, 1);
                    if (isBuy == true)
                    {
                        result = true;
                    }
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Stores the enum name, which is the same form the coin checks in IsBuyPremium look up.
    /// </summary>
    public void AddIsBuyPremium(PremiumType _type)
    {
        _isBuyPremium.Add(_type.ToString());
        SaveDataType.MD5Prefs.mSetList<string>(key_isBuyPremium, _isBuyPremium);
    }
    #endregion

    #region 오늘하루 보지 않기

    List<string> _isNViewToday = new List<string>();

    /// <summary>
    /// A popup type is hidden when its enum name is in the list.
    /// </summary>
    public bool IsNViewToday(PopupPremiumType _type)
    {
        return _isNViewToday.Contains(_type.ToString());
    }

    public void AddIsNViewToday(PopupPremiumType _type)
    {
        _isNViewToday.Add(_type.ToString());
        SaveDataType.MD5Prefs.mSetList<string>(key_isNViewToday, _isNViewToday);
    }

    /// <summary>
    /// List.Remove drops only the first matching entry. If AddIsNViewToday ran twice for the same
    /// type, one removal leaves the type still hidden.
    /// </summary>
    public void RemoveIsNViewToday(PopupPremiumType _type)
    {
        _isNViewToday.Remove(_type.ToString());
        SaveDataType.MD5Prefs.mSetList<string>(key_isNViewToday, _isNViewToday);
    }

    /// <summary>
    /// Replaces the list with an empty one and saves it, which shows every popup type again.
    /// </summary>
    public void ResetIsNViewToday()
    {
        _isNViewToday = new List<string>();
        SaveDataType.MD5Prefs.mSetList<string>(key_isNViewToday, _isNViewToday);
    }
    #endregion
}
