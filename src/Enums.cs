// 게임 전체에서 쓰는 열거형. 값은 호출부의 인덱싱/캐스팅에 맞춘다.

/// <summary>
/// 0 = 주인공/선택 없음, 1..5 = 남자 캐릭터, 6 = 기타. 이름이 파일명/저장 키로 쓰이므로
/// 같은 값의 별칭은 정식 이름 뒤에 선언한다 (ToString은 먼저 선언된 이름을 돌려준다).
/// </summary>
public enum CharacterList
{
    ME = 0,
    NONE = 0,       // 저장된 who 의 기본값 0 = 아직 선택 없음 (PopupSelect, InsomniaMessageManager)
    BOY1 = 1,
    CHANGWOOK = 1,  // 표정 변경 범위의 시작
    BOY2 = 2,
    BOY3 = 3,
    BOY4 = 4,
    BOY5 = 5,
    JISEONG = 5,    // 표정 변경 범위의 끝
    OTHER = 6,
    end = 6,        // 스킨십/멤버십 데이터: BOY1..BOY5
    end2 = 7,       // 의상 세트 데이터: BOY1..OTHER
    SIL_GUARD = 8,
    SIL_MHIGH1,
    SIL_MHIGH2,
    SIL_WHIGH1,
    SIL_WHIGH2,
    SIL_MAN,
    SIL_WOMAN,
    SIL_WOMANDOCTOR,
    SIL_BOY
}

public enum EndingType { NONE = 0, SAD = 1, HAPPY = 2, NORMAL = 3 }

public enum StoryType { COMMON, PROLOGUE, INTRODUCE, DATE1, DATE2, PARTY1, PARTY2, SPECIALDATE, ENDING }

/// <summary>스토리 XML 의 action1/action2. 0 은 아무 동작 없음.</summary>
public enum StoryAction
{
    NONE = 0,
    FI, FO, FIO, BLACK, EYETWINKLE, ALPHA, SHAKE, CH_APPEAR, CH_MOVE,
    ITEMCUT, MINICUT, DATECUT, ILLUSTE, ARRIVAL_ALARM, PARTYENTER, CHECKCLOTHES, CHARGECHOICE
}

/// <summary>spriteLook[] 인덱스와 같은 순서, BODY = 3.</summary>
public enum LookChangeItemType { HAIR = 0, FACE = 1, EYEBROW = 2, BODY = 3, ACC = 4, ACC2 = 5 }

public enum PopupRespond { YES, NO, CANCEL }

public enum SettingSoundType { BGM = 0, EFFECT = 1, VOICE = 2 }

/// <summary>BtSkinshipLayout 표의 열 = 값 - 1 이므로 1 부터 시작.</summary>
public enum SkinshipType { TOUCHHEAD = 1, LEAN, ARMPILLOW, TOUCHHIP, KNEEPILLOW, HOLDHAND, TOUCHHAND, HUG, BIRDKISS }

public enum MembershipGrade { GREEN = 0, BLUE = 1, SILVER = 2, GOLD = 3, BLACK = 4 }

public enum StoryChoiceType { CHOICE01, CHOICE02, CHOICE03 }

/// <summary>캐릭터당 7 표정 (COMMON..CRY = 1..7), NONE 은 잘못된 값.</summary>
public enum FaceType { NONE = 0, COMMON = 1, SMILE, SAD, ANGRY, SURPRISE, SHY, CRY }

public enum CutSaveType { NONE = 0, DATE1, DATE2, SPECIALDATE, HAPPYENDING, SLEEP }

public enum PopupPremiumType { COIN, PAJAMA }

public enum PremiumType { BIGCOIN = 0, SMALLCOIN = 1, PAJAMA = 2 }

public enum CutState { NORMAL = 0, FULL = 1 }

public enum SkinshipViewType { NONE = 0, NSELECT = 1, SELECT = 2 }

public enum SceneList { Main, Choice, Story, RoomNight, RoomDate, RoomParty, Skinship, Voice, SelEnding, Collection }

public enum PartyEnterState { ENTER, BLOCK, ADVICEGUARD, ADVICEME, POPUPITEM, REFUSE, TOYES, TONO }

public enum ItemType { NONE = 0, BOOK = 1, SONG = 2 }

public enum DownButtonState { NPlay = 0, Play = 1 }

/// <summary>0..2 는 characterPos[] 슬롯, NONE 은 슬롯 없음.</summary>
public enum CharacterPos { NONE = -1, LEFT = 0, CENTER = 1, RIGHT = 2 }

public enum VoiceTabView { BOOK, SONG }

public enum VideoType { GETCOIN, VOICEPREVIEW }

public enum SnsShareType { MEMBERSHIP }

public enum PartyType { PAJAMA = 0, FULLMOON = 1 }

public enum LookChangeItemViewState { OPEN = 0, CLOSE = 1 }

public enum BoxState { BOX = 0, VOICEVIEW = 1 }

/// <summary>NONE = 정지(처음), PLAY = 재생 중, NPLAY = 일시 정지.</summary>
public enum ItemState { NONE, PLAY, NPLAY }

// 인스펙터 필드/저장 값으로만 쓰이는 충전 종류 (멤버를 부르는 곳 없음)
public enum ChargeEventType { URLEVENT }

public enum ChargeInAppType { SILVER_3300, SILVER_5500, SILVER_11000 }

public enum FreeChargeType { VIDEO }

public enum TwitterType { SHARE }
