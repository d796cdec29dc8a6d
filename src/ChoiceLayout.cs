using UnityEngine;

/// <summary>
/// 선택지 레이아웃: 선택지 수만큼 버튼을 보이고 라벨에 대사를 넣는다.
/// </summary>
public class ChoiceLayout : MonoBehaviour
{
	public GameObject[] choiceObjs;
	public UILabel[] choiceLabels;

	/// <summary>
	/// 라벨 수보다 많은 선택지는 버린다.
	/// </summary>
	public void SetValue(string[] ments)
	{
		for (int i = 0; i < choiceLabels.Length; i++)
		{
			bool isActive = i < ments.Length;
			if (isActive)
			{
				choiceLabels[i].text = ments[i];
			}
			if (choiceObjs[i].activeSelf != isActive)
			{
				choiceObjs[i].SetActive(isActive);
			}
		}
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 유료 선택지가 없는 레이아웃은 아무것도 하지 않는다 (Choice1Layout 참고).
	/// </summary>
	public virtual void ActiveChargeChoice(bool isActive, int price, CharacterType characterData, string fileName)
	{
	}
}
