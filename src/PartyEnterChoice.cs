using UnityEngine;

/// <summary>
/// 파티입장에서 선택지
/// </summary>
public class PartyEnterChoice : MonoBehaviour {
	/// <summary>
	/// 완료여부 매니져
	/// </summary>
	public PartyEnterManager partyEnterManager;
	/// <summary>
	/// 선택지 오브젝트들
	/// </summary>
	public GameObject[] choiceObjs;
	/// <summary>
	/// 라벨들
	/// </summary>
	public UILabel[] choiceLabels;
	/// <summary>
	/// 선택지 애니메이션
	/// </summary>
	public Animation choiceAni;

	/// <summary>
	/// 값설정 배열로 선택지 수 정함
	/// </summary>
	/// <param name="values">Values.</param>
	public void SetValue (string[] values) {
		// Stops a running play so the choice animation restarts from the beginning.
		if (choiceAni.isPlaying)
			choiceAni.Stop ();
		choiceAni.Play ();

		// Runs over the labels, so choiceObjs needs at least as many items; values beyond the
		// labels are dropped.
		for (int i = 0; i < choiceLabels.Length; i++) {
			if (i < values.Length) {
				choiceLabels [i].text = values [i];
				if (!choiceObjs [i].activeSelf)
					choiceObjs [i].SetActive (true);
			} else {
				if (choiceObjs [i].activeSelf)
					choiceObjs [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// 선택지 1 클릭 함수
	/// </summary>
	public void OnClickChoice1 () {
		// Only BLOCK, ADVICEGUARD, ADVICEME and REFUSE react; other states ignore the click.
		switch (partyEnterManager.PES) {
		case PartyEnterState.BLOCK:
			partyEnterManager.ChangeState (PartyEnterState.ADVICEGUARD);
			break;
		case PartyEnterState.ADVICEGUARD:
			partyEnterManager.ChangeState (PartyEnterState.POPUPITEM);
			break;
		case PartyEnterState.ADVICEME:
			// Passes 0x0002, which equals the item 2 that ChangeState checks for BLOCK.
			Singleton<SaveData>.Instance.characterdata [partyEnterManager.who].ChangeItemData (0x0002);
			partyEnterManager.ChangeState (PartyEnterState.TOYES);
			break;
		case PartyEnterState.REFUSE:
			partyEnterManager.ChangeState (PartyEnterState.TONO);
			break;
		}
	}

	/// <summary>
	/// 선택지 2 클릭 함수
	/// </summary>
	public void OnClickChoice2 () {
		switch (partyEnterManager.PES) {
		case PartyEnterState.BLOCK:
			partyEnterManager.ChangeState (PartyEnterState.REFUSE);
			break;
		case PartyEnterState.ADVICEGUARD:
			partyEnterManager.ChangeState (PartyEnterState.REFUSE);
			break;
		case PartyEnterState.ADVICEME:
			partyEnterManager.ChangeState (PartyEnterState.REFUSE);
			break;
		case PartyEnterState.REFUSE:
			// Going back to BLOCK goes through ChangeState and may turn into ADVICEME.
			partyEnterManager.ChangeState (PartyEnterState.BLOCK);
			break;
		}
	}
}
