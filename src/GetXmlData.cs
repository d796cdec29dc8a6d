using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain holder whose day field starts at 1, while the int and bool fields start at 0 and false.
/// </summary>
public class SceneData
{
    public int who;
    public int day = 1;
    public bool isDoSelect;
    public bool isDoSleep;
    public bool isDoEnterStory;
}

/// <summary>
/// One entry of the per-character lists that GetSkinshipData stores in dicSkinshipData, as returned
/// by XmlParser.Read&lt;SkinshipData&gt;.
/// </summary>
public class SkinshipData
{
    public CharacterList who;
    public string ment;
    public string voiceFileName;
    public FaceType face;
    public string actionDescription;
}

public class GetXmlData : Singleton<GetXmlData>
{
    /// <summary>
    /// 변신카테고리 BD 
    /// </summary>
    public Dictionary<LookChangeItemType, List<LookChangeData>> dicLookChangeData = new Dictionary<LookChangeItemType, List<LookChangeData>>();
    public List<LookDefaultData> listLookDefaultData = new List<LookDefaultData>();
    /// <summary>
    /// BD 음성 데이터
    /// </summary>
    public List<List<AudioData>> listAudioData = new List<List<AudioData>>();
    public List<AudioData> listAudioData_book = new List<AudioData>();
    public List<AudioData> listAudioData_song = new List<AudioData>();
    public Dictionary<CharacterList, List<LookChangeSetData>> dicLookChangeSetData = new Dictionary<CharacterList, List<LookChangeSetData>>();
    public List<DialogueMessage> listLookChangeDialogue = new List<DialogueMessage>();
    public List<DialogueMessage> listSelectDialogue = new List<DialogueMessage>();
    public List<DialogueMessage> listLevelupDialogue = new List<DialogueMessage>();

    /// <summary>
    /// 스킨쉽 BD
    /// </summary>
    public Dictionary<CharacterList, List<SkinshipData>> dicSkinshipData = new Dictionary<CharacterList, List<SkinshipData>>();

    /// <summary>
    /// 프로필
    /// </summary>
    public List<ProfileData> listProfileData = new List<ProfileData>();

    /// <summary>
    /// 불면증
    /// </summary>
    public List<InsomniaMessage> listInsomniaMessage = new List<InsomniaMessage>();

    /// <summary>
    /// 데이트
    /// </summary>
    public List<DateMessage> listDateMessage = new List<DateMessage>();

    /// <summary>
    /// 멤버십 포인트 등급
    /// </summary>
    public Dictionary<CharacterList, List<MembershipGradeData>> dicMembershipGradeData = new Dictionary<CharacterList, List<MembershipGradeData>>();
    public List<MembershipGradeLimitData> listMembershipGradeLimitData = new List<MembershipGradeLimitData>();
    public List<HappyEndingLimitData> listHappyEndingLimitData = new List<HappyEndingLimitData>();

    public void GetData()
    {
        listLookDefaultData = XmlParser.Read<LookDefaultData>(string.Format("Xml/{0}/LookChange/LookDefaultData", Singleton<BaseSingleton>.Instance.mLang), false);
        // Book audio lands at index 0 and song audio at index 1 of listAudioData, so the order of
        // these two Adds fixes which index callers use for each.
        listAudioData.Add(XmlParser.Read<AudioData>(string.Format("Xml/{0}/Voice/AudioData_BOOK", Singleton<BaseSingleton>.Instance.mLang), false));
        listAudioData.Add(XmlParser.Read<AudioData>(string.Format("Xml/{0}/Voice/AudioData_SONG", Singleton<BaseSingleton>.Instance.mLang), false));
        listLookChangeDialogue = XmlParser.Read<DialogueMessage>(string.Format("Xml/{0}/DialogueMessage/LookChangeDialogue", Singleton<BaseSingleton>.Instance.mLang), false);
        listSelectDialogue = XmlParser.Read<DialogueMessage>(string.Format("Xml/{0}/DialogueMessage/SelectDialogue", Singleton<BaseSingleton>.Instance.mLang), false);
        listLevelupDialogue = XmlParser.Read<DialogueMessage>(string.Format("Xml/{0}/DialogueMessage/LevelupDialogue", Singleton<BaseSingleton>.Instance.mLang), false);

        listProfileData = XmlParser.Read<ProfileData>(string.Format("Xml/{0}/SelEnding/ProfileData", Singleton<BaseSingleton>.Instance.mLang), false );
        listInsomniaMessage = XmlParser.Read<InsomniaMessage>(string.Format("Xml/{0}/MyRoom/InsomniaMessage", Singleton<BaseSingleton>.Instance.mLang), false);
        listDateMessage = XmlParser.Read<DateMessage>(string.Format("Xml/{0}/MyRoom/DateMessage", Singleton<BaseSingleton>.Instance.mLang), false);

        listMembershipGradeLimitData = XmlParser.Read<MembershipGradeLimitData>(string.Format("Xml/{0}/MembershipPoint/MembershipGradeLimitData", Singleton<BaseSingleton>.Instance.mLang), false);
        listHappyEndingLimitData = XmlParser.Read<HappyEndingLimitData>(string.Format("Xml/{0}/ETC/HappyEndingLimitData", Singleton<BaseSingleton>.Instance.mLang), false);


        // Each helper fills a separate dictionary and none reads another's result, so their order
        // among themselves does not matter.
        GetLookChangeData();
        GetLookChangeSetData();
        GetSkinshipData();
        GetMembershipGradeData();
    }

    void GetLookChangeData()
    {
        // Casts each index from 0 up to the member count to LookChangeItemType, so every member is
        // covered only when the enum's values run 0, 1, 2 and so on without gaps. The member name,
        // formatted through {1}, becomes the file suffix, as in LookChange_<member name>.
        for (int i = 0; i < System.Enum.GetValues(typeof(LookChangeItemType)).Length; i++)
        {
            string path = string.Format("Xml/{0}/LookChange/LookChange_{1}", Singleton<BaseSingleton>.Instance.mLang, (LookChangeItemType)i);
            List<LookChangeData> listData = XmlParser.Read<LookChangeData>(path, false);
            dicLookChangeData.Add((LookChangeItemType)i, listData);
        }
    }

    void GetSkinshipData()
    {
        // Loads characters from 1 up to but not including end, skipping value 0 and end itself. If
        // end were 4, the members valued 1, 2 and 3 load and dicSkinshipData gets three keys.
        for (int i = 1; i < (int)CharacterList.end; i++)
        {
            string path = string.Format("Xml/{0}/Skinship/SkinshipData_{1}", Singleton<BaseSingleton>.Instance.mLang, (CharacterList)i);
            List<SkinshipData> listData = XmlParser.Read<SkinshipData>(path, false);
            dicSkinshipData.Add((CharacterList)i, listData);
        }
    }

    void GetLookChangeSetData()
    {
        // Bounded by end2 rather than end, so dicLookChangeSetData can hold a different set of
        // characters than dicSkinshipData and dicMembershipGradeData.
        for (int i = 1; i < (int)CharacterList.end2; i++)
        {
            string path = string.Format("Xml/{0}/LookChange/LookChangeSetData_{1}", Singleton<BaseSingleton>.Instance.mLang, (CharacterList)i);
            List<LookChangeSetData> listData = XmlParser.Read<LookChangeSetData>(path, false);
            dicLookChangeSetData.Add((CharacterList)i, listData);
        }
    }

    void GetMembershipGradeData()
    {
        // Uses the same range, 1 up to end, as GetSkinshipData, so both dictionaries share one key
        // set.
        for (int i = 1; i < (int)CharacterList.end; i++)
        {
            string path = string.Format("Xml/{0}/MembershipPoint/MembershipGradeData_{1}", Singleton<BaseSingleton>.Instance.mLang, (CharacterList)i);
            List<MembershipGradeData> listData = XmlParser.Read<MembershipGradeData>(path, false);
            dicMembershipGradeData.Add((CharacterList)i, listData);
        }
    }
}
