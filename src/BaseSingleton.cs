/*
 * Shared game singleton that holds reward constants, item indexes, the popup manager, the chosen
 * language, the current video type and the BGM state. It works out the story type for a day and
 * the possible endings from SaveData, and packs story data into a dictionary. It plays sounds by
 * filling AudioController items with clips taken from Resources or the asset bundle. It lowers the
 * BGM while voices play and restores it when the last voice ends, and it builds image names from
 * the language.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public class BaseSingleton : Singleton<BaseSingleton>
{
    #region [변수]

    /// <summary>
    /// Clothing item indexes; Base gives pajamaIndex to every character for the pajama package.
    /// </summary>
    public const int pajamaIndex = 1;
    public const int uniformIndex = 2;
    public const int suitIndex = 3;

    /// <summary>
    /// Coin amounts added to SaveData.money for each kind of reward.
    /// </summary>
    public const int attendReward = 300;
    public const int reviewReward = 500;
    public const int lookChangeReward = 300;
    public const int membershipLevelupReward = 300;
    public const int commendReward = 300;
    public const int illustReward = 200;
    public const int videoReward = 300;
    public const int urlEventReward = 300;


    public Base baseScript;
    public PopupManager_Base popupManager;

    public SnsShareType currentShareType;

    public string illustNm_Share = string.Empty;

    /// <summary>
    /// The BGM volume used while a voice plays; tempBgmVolume holds the volume to restore
    /// afterwards.
    /// </summary>
    private float tempDownVolume = 0.3f;
    private float tempBgmVolume;
    /// <summary>
    /// SoundPlay compares against this so a repeated request for the same BGM does not restart it;
    /// StopAudioCategory resets it to null.
    /// </summary>
    public string currentBgmName = string.Empty;

    /// <summary>
    /// Set once the AssetBundleManager download-complete event fires, and not reset in this class.
    /// </summary>
    public bool bundleLoadComplete = false;

    /// <summary>
    /// Read by Base.DelayVideoAdReward to choose between a coin reward and a voice preview.
    /// </summary>
    public VideoType videoType;

    public int depthOfToastMessage = 100;
    public int depthOfLevelUpMembership = 20;
    public int newDepthOfLevelUpMembership = 25;

    public string shareKeyLookChange;

    // 시간 서버 주소: 실제 주소는 알 수 없음. 플레이어/테스트가 대역 서버로 바꾼다.
    public string SERVER_TIMECHK_URL = "http://time.invalid/";

    private static bool IsTwitterAuntifivated = false;
    private static bool isCheckTwitterAuth = false;
    private TwitterType _twitterType;
    private static bool IsAuthenticated = false;

    public string audioIdForPreview = string.Empty;
    public bool isFirstMain = true;

    /// <summary>
    /// Drives the localization language in Base.Start and the image-name suffixes below.
    /// </summary>
    public SystemLanguage mLang = SystemLanguage.ChineseSimplified;

    #endregion

    #region [facebook]

    private bool m_isTwitterBlock;

    #endregion

    #region [유니티 콜백 함수]

    void Awake()
    {
        // Resets the language to ChineseSimplified in Awake, whatever value the field was given.
        this.mLang = SystemLanguage.ChineseSimplified;
    }

    void OnEnable()
    {
        AudioController.StartAudioOfCategory += DownVolumeOfBgmDuringPlayVoice;
        AudioObject.EndAudioOfCategory += EndAudioOfCategory;
        // EndAudioOfCategory is subscribed to both AudioObject and AudioController, so either
        // source can trigger the volume restore.
        AudioController.EndAudioOfCategory += EndAudioOfCategory;

        Singleton<AssetBundleManager>.Instance.downloadComplete += LoadCompleteOfBundle;
    }

    void OnDisable()
    {
        AudioController.StartAudioOfCategory -= DownVolumeOfBgmDuringPlayVoice;
        AudioObject.EndAudioOfCategory -= EndAudioOfCategory;
        AudioController.EndAudioOfCategory -= EndAudioOfCategory;

        Singleton<AssetBundleManager>.Instance.downloadComplete -= LoadCompleteOfBundle;
    }

    void LoadCompleteOfBundle()
    {
        bundleLoadComplete = true;
    }
    #endregion

    #region [의상]

    /// <summary>
    /// Only checks the balance and never subtracts from it. With money 300 and price 500, it
    /// returns false and opens the not-enough-money popup unless isPopupLeakMoney is false.
    /// </summary>
    public bool IsEnoughMoney(long price, bool isPopupLeakMoney = true)
    {
        if (Singleton<SaveData>.Instance.money >= price)
        {
            return true;
        }
        else
        {
            if (isPopupLeakMoney)
            {
                popupManager.OpenPopup(popupManager.popupLeakMoneyObj);
            }

            return false;
        }

    }

    /// <summary>
    /// 저장된 lookChange 정보에서 의상 구매 여부 검사
    /// </summary>
    /// <param name="who">캐릭터</param>
    /// <param name="ItemIndex">구매 여부 판단할 의상 아이템 인덱스</param>
    /// <returns></returns>
    public bool isBuyLookChangeItem(CharacterList who, int ItemIndex)
    {
        bool isBuy = Singleton<SaveData>.Instance.characterdata[who].IsBuyItemData(ItemIndex);

        return isBuy;
    }

    #endregion

    #region [이벤트, 특별 이벤트 검사]

    public StoryType GetStoryType(int _day, CharacterList who)
    {
        StoryType returnStoryType = StoryType.COMMON;

        // Day 1 is INTRODUCE only until the character has been introduced, and COMMON after that.
        // Days 4, 6, 8, 11, 13 and 15 have fixed types, and every other day is COMMON.
        switch(_day)
        {
            case 1:
                if (!Singleton<SaveData>.Instance.characterdata[who].isIntroduce)
                {
                    returnStoryType = StoryType.INTRODUCE;
                }
                break;
            case 4:
                returnStoryType = StoryType.DATE1;
                break;
            case 8:
                returnStoryType = StoryType.DATE2;
                break;
            case 6:
                returnStoryType = StoryType.PARTY1;
                break;
            case 11:
                returnStoryType = StoryType.PARTY2;
                break;
            case 13:
                returnStoryType = StoryType.SPECIALDATE;
                break;
            case 15:
                returnStoryType = StoryType.ENDING;
                break;
        }

        return returnStoryType;
    }

    /// <summary>
    /// 해당 캐릭터의 포인트를 기준으로 가능한 엔딩을 리스트 형태로 리턴 해주기 , 노말 엔딩은 항상 포함
    /// </summary>
    /// <param name="who"></param>
    /// <returns></returns>
    public List<EndingType> IsWhitchEnding(CharacterList who)
    {
        List<EndingType> returnList = new List<EndingType>();
        
        CharacterType characterData = Singleton<SaveData>.Instance.characterdata[who];
        
        #region [엔딩의 구분]
        // NORMAL is always the first entry, so the list is never empty.
        returnList.Add(EndingType.NORMAL);

        // SAD needs at least 15 sad points and no saved SAD ending, so a sad ending is offered
        // only until it has been saved.
        if (characterData.sadPoint >= 15 && !characterData.IsHasEndingSaveData(EndingType.SAD))
        {
            returnList.Add(EndingType.SAD);
        }
        // HAPPY compares happy plus buff points with the limit at index (int)who and does not
        // check saved endings. For example, 15 sad points, no saved SAD and a sum below the limit
        // give [NORMAL, SAD].
        if (characterData.GetHappyAndBuffPoint() >= Singleton<GetXmlData>.Instance.listHappyEndingLimitData[(int)who].limitPoint)
        {
            returnList.Add(EndingType.HAPPY);
        }
        #endregion

        return returnList;
    }

    #endregion

    #region Send Dictionary

    /// <summary>
    /// storySendDataTpe에 맞는 dictionary 리턴
    /// </summary>
    /// <param name="who"></param>
    /// <param name="day"></param>
    /// <param name="endingType"></param>
    /// <returns></returns>
    public Dictionary<string, object> GetStorySendData(CharacterList who, int day, EndingType endingType = EndingType.NONE)
    {
        // Returns a one-entry dictionary keyed by Strings.key_storySendDataType; day 4 gives
        // storyType DATE1, and endingType defaults to NONE.
        Dictionary<string, object> dicSendData = new Dictionary<string, object>();
        
        StorySendDataType sdt = new StorySendDataType();
        sdt.who = who;
        sdt.day = day;
        sdt.storyType = Singleton<BaseSingleton>.Instance.GetStoryType(day, who);
        sdt.endingType = endingType;
        dicSendData.Add(Singleton<Strings>.Instance.key_storySendDataType, sdt);
        
        return dicSendData;
    }

    #endregion

    #region [입체음향]

    /// <summary>
    /// 사운드 재생 (BGM, VOICE, EFFECT)
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_type"></param>
    /// <param name="mobileBgmPlay">일반 bgm재생에 추가로 mobileBgm을 재생할지에 대한 여부 (기본 false)</param>
    public void SoundPlay(string _name, SettingSoundType _type = SettingSoundType.EFFECT, bool mobileBgmPlay = false)
    {
        // The clip is attached before the existence check below, and ControlAttachAudioItem also
        // returns early for a name with no item, so an unknown name does nothing at all here.
        ControlAttachAudioItem(_name, _type.ToString(), true);

        if(AudioController.GetAudioItem(_name) == null)
        {
            return;
        }

        if (_type == SettingSoundType.BGM)
        {
            // A new BGM stops the whole BGM category before playing, so only one BGM from that
            // category keeps running.
            if (currentBgmName != _name)
            {
                currentBgmName = _name;
                AudioController.StopCategory(SettingSoundType.BGM.ToString());

                //bgm 새로 플레이
                AudioController.Play(_name);
            }

            //모바일 백그라운드 플레이어가 돌아가지 않을때는 켜줌
            if (mobileBgmPlay)
            {
                if (!AudioController.IsPlaying("bgm_mobile"))
                {
                    AudioController.Play("bgm_mobile");
                }
            }//if
            else //모바일 백그라운드 플레이어가 돌아가고 있을때는 꺼줌
            {
                if(AudioController.IsPlaying("bgm_mobile"))
                {
                    AudioController.Stop("bgm_mobile");
                }
            }//else
        }//if
        else
        {
            // For every category other than BGM, an item is added to the category if it has none
            // with this name, and the sound is then played.
            setAudioClip(_type.ToString(), _name);

            AudioController.Play(_name);
        }//else
    }//SoundPlay

    /// <summary>
    /// Expects the item to have a first sub-item with a clip, because the log line reads its length
    /// before playing.
    /// </summary>
    private IEnumerator waitAndPlay(string _name)
    {
        yield return new WaitForEndOfFrame();

        Debug.LogError("오디오 클립 : " + AudioController.GetAudioItem(_name).subItems[0].Clip.length); 
        AudioController.Play(_name);
    }

    public void StopAudioCategory(SettingSoundType _type)
    {
        AudioController.StopCategory(_type.ToString());

        if (_type == SettingSoundType.BGM)
        {
            // Clearing the name lets the next SoundPlay of the same BGM start it again.
            currentBgmName = null;
        }
    }

    private void DownVolumeOfBgmDuringPlayVoice(AudioCategory _category, string audioID)
    {
        // Only voice playback affects the BGM volume.
        if (_category == SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.VOICE.ToString()))
        {
            float mainBgmVolume = SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.BGM.ToString()).Volume;

            // The starting voice is already counted: only a voice with none before it stores the volume,
            // a later one would store the lowered 0.3.
            if (AudioController.GetPlayingAudioObjectsInCategory(SettingSoundType.VOICE.ToString()).Count <= 1)
            {
                tempBgmVolume = mainBgmVolume;
            }

            // Lowers the BGM only if it is above 0.3, so a quieter BGM is never raised. With BGM
            // at 0.8, the first voice stores 0.8 and sets 0.3; an overlapping second voice keeps
            // 0.8 stored.
            if (mainBgmVolume > tempDownVolume)
            {
                //volume 감소
                SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.BGM.ToString()).Volume = tempDownVolume;
            }
        }
    }

    /// <summary>
    /// 보이스 재생이 끝나면 bgm 볼륨 복구
    /// </summary>
    /// <param name="_audioID"></param>
    /// <param name="_category"></param>
    public void EndAudioOfCategory(string _audioID, AudioCategory _category)
    {
        if (_category == SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.VOICE.ToString()))
        {
            // Restores the stored volume only when no voice is left playing, so overlapping voices
            // keep the BGM lowered until the last one ends.
            if (AudioController.GetPlayingAudioObjectsInCategory(SettingSoundType.VOICE.ToString()).Count <= 0)
            {
                SingletonMonoBehaviour<AudioController>.Instance._GetCategory(SettingSoundType.BGM.ToString()).Volume = tempBgmVolume;
            }   
        }
        ControlAttachAudioItem(_audioID, _category.ToString(), false);
    }//EndAudioOfCategory

    public void setAudioClip(string categoryName, string audioClipName)
    {
        AudioClip audioClip = null;
        // Outside Main, the clip comes from the asset bundle. In Main, it is always loaded from
        // Resources "Audio/Voice/<name>", whatever the category.
        if(BCSceneManager.Instance.CurrentScene().name != SceneList.Main.ToString())
        {
            audioClip = findAudioClip(audioClipName);
        }
        else
        {
            audioClip = Resources.Load<AudioClip>(string.Format("Audio/Voice/{0}", audioClipName));
        }

        if (audioClip != null)
        {
            AudioCategory category = AudioController.GetCategory(categoryName);
            // The item is added only when the category has no item of that name, so repeated calls
            // do not create duplicates.
            if(!findSoundName(category, audioClipName))
            {
                addAudioClip(audioClip, category);
            }

        }
    }

    bool findSoundName(AudioCategory category, string audioClipName)
    {
        // Linear, case-sensitive scan over the category's items.
        for(int i = 0; i < category.AudioItems.Length; ++i)
        {
            if (category.AudioItems[i].Name.Equals(audioClipName))
            {
                return true;
            }
        }

        return false;
    }

    void addAudioClip(AudioClip audioClip, AudioCategory category)
    {
        AudioItem newAudioItem = new AudioItem();

        // The new item is named after the clip's own name, not the requested name.
        newAudioItem.Name = audioClip.name;
        // Items in the BGM category loop on their sub-item; all others keep the default loop
        // mode.
        if ("BGM".Equals(category.Name))
        {
            newAudioItem.Loop = AudioItem.LoopMode.LoopSubitem;
        }
        newAudioItem.subItems = new AudioSubItem[1];

        AudioSubItem subAudioItem = new AudioSubItem();
        subAudioItem.Clip = audioClip;
        newAudioItem.subItems[0] = subAudioItem;

        // Each added item has exactly one sub-item, which holds the clip.
        AudioController.AddToCategory(category, newAudioItem);
    }

    /// <summary>
    /// 오디오 클립에 sound를 attach 해줌
    /// </summary>
    /// <param name="_audioID"></param>
    /// <param name="_category"></param>
    /// <param name="isAttach"></param>
    public void ControlAttachAudioItem(string _audioID, string _category, bool isAttach)
    {
        // A name with no audio item has nothing to attach to.
        if (AudioController.GetAudioItem(_audioID) == null)
        {
            return;
        }

        // Outside Main, or for any voice, the clip comes from the bundle or from Resources
        // depending on IsAudioClipFromBundle. In Main, other categories always load from
        // Resources, such as "Audio/EFFECT/<id>".
        if (isAttach)
        {
            AudioClip clip = null;
            if (BCSceneManager.Instance.CurrentScene().name != SceneList.Main.ToString() ||
                _category == SettingSoundType.VOICE.ToString())
            {
                if (IsAudioClipFromBundle(_audioID))
                {
                    clip = Singleton<AssetBundleManager>.Instance.getObject(_audioID, typeof(AudioClip)) as AudioClip;
                }
                else
                {
                    clip = Resources.Load<AudioClip>(string.Format("Audio/{0}/{1}",  _category, _audioID));
                }
            }
            else
            {
                clip = Resources.Load<AudioClip>(string.Format("Audio/{0}/{1}",  _category, _audioID));
            }

            if (clip != null )
            {
                // An existing clip is never replaced; only an empty first sub-item is filled.
                if(SingletonMonoBehaviour<AudioController>.Instance._GetAudioItem(_audioID).subItems[0].Clip == null)
                {
                    AudioController.GetAudioItem(_audioID).subItems[0].Clip = clip;
                }
            }
        }//if
        else
        {
            if(IsAudioClipFromBundle(_audioID)) 
            {
            }
        }//else
    }//ControlAttachAudioItem

    /// <summary>
    /// resource에서 가저올 sound 를 제외하고 assetBundle에서 가저옴
    /// </summary>
    /// <param name="_audioID"></param>
    /// <returns></returns>
    private bool IsAudioClipFromBundle(string _audioID)
    {
        // Effects always come from Resources. Voices come from Resources only when the id contains
        // "RESOURCE" (case-sensitive). Other categories come from Resources only for "bgm_main"
        // and "bgm_mobile", and every other id comes from the bundle.
        bool isClip = true;

        Debug.Log("Sound: " + _audioID);

        if (AudioController.GetAudioItem(_audioID).category.Name == SettingSoundType.EFFECT.ToString())
        {
            isClip = false;
        }
        else if (AudioController.GetAudioItem(_audioID).category.Name == SettingSoundType.VOICE.ToString())
        {
            if(_audioID.Contains("RESOURCE"))
            {
                isClip = false;
            }
        }
        else
        {
            switch(_audioID)
            {
                case "bgm_main" :
                case "bgm_mobile" :
                    isClip = false;
                    break;
            }
        }

        return isClip;
    }

    #endregion
    #region [에셋번들사용]

    /// <summary>
    /// main에 사용하는 sprite 를 에셋번들에서 리턴
    /// </summary>
    /// <param name="_imageName"></param>
    /// <returns></returns>
    public Sprite GetImageFromBundle(string _imageName)
    {
        // A null name throws at Trim; a blank name returns null. A bundle object that is not a
        // Sprite also gives null because of the as cast.
        _imageName = _imageName.Trim();
        if (_imageName == string.Empty)
        {
            return null;
        }

        return Singleton<AssetBundleManager>.Instance.getObject(_imageName, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// main에 사용하는 사운드 클립을 에셋번들에서 리턴
    /// </summary>
    /// <param name="audioClipName"></param>
    /// <returns></returns>
    public AudioClip findAudioClip(string audioClipName)
    {
        return Singleton<AssetBundleManager>.Instance.getObject(audioClipName, typeof(AudioClip)) as AudioClip;
    }

    public string GetImageNameForLanguage(string _baseImageName)
    {
        string language = null;

        // Adds a language suffix, so "p00_title_2" in English becomes "p00_title_2_en"; any
        // unlisted language keeps the base name.
        switch (mLang)
        {
            case SystemLanguage.ChineseSimplified:
                language = "ch";
                break;

            case SystemLanguage.ChineseTraditional:
                language = "tw";
                break;

            case SystemLanguage.English:
                language = "en";
                break;

            case SystemLanguage.Japanese:
                language = "jp";
                break;
        }

        string imageName = null;
        if (language != null)
        {
            imageName = string.Format("{0}_{1}", _baseImageName, language);
        }
        else
        {
            imageName = _baseImageName;
        }

        return imageName;
    }

    public string DV_GetPermissionImageNameForLanguage(string _ImageNum)
    {
        string prePath = null;

        // Both Chinese variants use the TW images, and every language not listed falls back to KR.
        // ImageNum "1" in English gives "EN/privacypolicy_txt_en01".
        switch (mLang)
        {
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.ChineseSimplified:
                prePath = "TW/privacypolicy_txt_tw0";
                break;

            case SystemLanguage.English:
                prePath = "EN/privacypolicy_txt_en0";
                break;

            case SystemLanguage.Japanese:
                prePath = "JP/privacypolicy_txt_jp0";
                break;

            default:
                break;
        }

        string imageName = null;
        if (prePath != null)
        {
            imageName = string.Format("{0}{1}", prePath, _ImageNum);
        }
        else
        {
            imageName = string.Format("{0}{1}", "KR/privacypolicy_txt_kr0", _ImageNum);
        }

        return imageName;
    }
    #endregion
}//BaseSingleton
