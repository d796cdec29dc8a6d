/*
 * Fills the card grade popup each time it is enabled, using the user's name, code, membership
 * grade and points from SaveData and the grade threshold list from GetXmlData. The slider shows
 * progress from the current grade's threshold to the next one. The points-still-needed label is
 * hidden at the top grade. The guide button opens another popup through the shared popupManager.
 */
using UnityEngine;

/**
 * @brief	체크카드 등급확인 팝업.
 */
public class PopupCard : BCLayer {

	public UILabel                  LabelName;          // 이름
	public UILabel                  LabelNumber;        // 유저 번호
	public UILabel                  LabelCardeGradeName;// 카드 등급
	public UISlider                 slider;             // 등급 진행도
	public UILabel                  LabelLevelValue;    // 다음 등급까지 D 필요
	public UnityEngine.GameObject   LevelValueObj;      // 최고 등급이면 다음 등급까지 필요가 비활성화 되어야함.

// LayerBase
// ================================================================================================
	//------------------------------------------------------------------------------------------
	public void OnEnable()
	{
		SetData();
	}

	//------------------------------------------------------------------------------------------
	// 데이터 세팅.
	void SetData()
	{
		LabelName.text      = Singleton<SaveData>.Instance.GetUserName().GetFullName();
		LabelNumber.text    = Singleton<SaveData>.Instance.GetUserName().GetCodeString();
		
		MembershipGrade grade = Singleton<SaveData>.Instance.membershipGrade;
		long point = Singleton<SaveData>.Instance.membershipPoint;

		long m_min = 0;
		long m_max = 0;
		bool m_isMax = false;	// 최고 등급인지 아닌지.

		// Top grade is decided by points against the last entry's limitPoint, not by grade; m_min
		// stays 0 there, so the ratio becomes point divided by that limit.
		if( Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[
			Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count-1].limitPoint <= point ){

			// 최고 등급.
			m_max = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[
				Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count-1].limitPoint;
			m_isMax = true;
		}else{

			// 일반 등급.
			m_min = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[(int)grade].limitPoint;
			
			Debug.Log("다음 등급 숫자 : " + ((int)grade+1) );
			Debug.Log(Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[(int)grade+1].limitPoint );
			// The list is indexed by the grade's enum value, and entry grade+1 gives the next
			// threshold.
			m_max = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[(int)grade+1].limitPoint;
		}
		
		// 카드 등급.
		LabelCardeGradeName.text = string.Format(Localization.Get("text1"),
						Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[(int)grade].gradeName);

		// 등급 진행도.
		float t = (float)(Singleton<SaveData>.Instance.membershipPoint - m_min)/(float)(m_max - m_min);
		
		// With min 100, max 300 and 250 points, t = 150/200 = 0.75; points below the current
		// threshold make t negative, which is clamped to 0.
		if( t <= 0f )
		{
			slider.value = 0f;
		} else {
			slider.value = t;
		}
		
		// 다음 등급까지 필요 포인트
		if( !m_isMax ){
			// m_max - point is what is still needed, 50 in the example above.
			LabelLevelValue.text = string.Format(Localization.Get("text2"), m_max-point);
		}else{
			LevelValueObj.SetActive( false );
		}
	}

// Button Event
// ================================================================================================
	public void OnClickBtGuide()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
			Singleton<BaseSingleton>.Instance.popupManager.popupCardGuidObj, null, null, false, null);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
	}

}
