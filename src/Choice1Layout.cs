using UnityEngine;

/// <summary>
/// Choice layout that also shows a pay-to-gift option.
/// </summary>
public class Choice1Layout : ChoiceLayout {

	/// <summary>
	/// 충전안해도 선물줄수있는 선택지 오브젝트
	/// </summary>
	public GameObject ChargeChoiceObj;
	public UILabel labelPrice;

	/// <summary>
	/// 충분한 하트가 없을 때 선물주기 버튼
	/// 3번째 날 애니메이션 적용 상태
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	/// <param name="price">Price.</param>
	public override void ActiveChargeChoice (bool isActive, int price, CharacterType characterData ,string fileName) {
		/*
		 * 다섯날 선물 클릭할 수 있지만, 기존 AVG 코드 수정량이 너무 많으므로
		 * 코드 상 가장 쉬운 방법으로 약 10줄 이상의 코드 생성을 막음
		 */
		if (isActive) {
			// On a day the character was already met, the option stays hidden even when asked for.
			if (characterData.IsMetDay (fileName)) {
				isActive = false;
			}
		}
		if (ChargeChoiceObj.activeSelf != isActive) {
			ChargeChoiceObj.SetActive (isActive);
		}
		labelPrice.text = price.ToString ();
	}
}
