using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 대사 박스: 이름과 대사, 박스 탭, 스킵 버튼, 선택지와 하트 표시.
/// </summary>
public class StoryBoxManager : MonoBehaviour
{
	public StoryManager storyManager;

	public UILabel labelName;

	public UILabel labelMent;

	public UIButton btStoryBox;

	public GameObject btSkipObj;

	/// <summary>
	/// 선택지 수가 들어가는 첫 레이아웃을 쓴다 (예: 2개짜리, 3개짜리 순).
	/// </summary>
	public ChoiceLayout[] choiceLayouts;

	/// <summary>
	/// 선택 후 보이는 하트 (PointManager) 프리팹과 부모
	/// </summary>
	public GameObject pointPrefab;

	public GameObject pointParentObj;

	public float pointShowTime = 1.5f;

	private CharacterList who;

	private bool isActiveBt = true;

	private ChoiceLayout currentLayout;

	private int choiceCount;

	private int[] points = new int[3];

	private bool isChargeChoice;

	private int chargePrice;

	public void Init(CharacterList _who)
	{
		who = _who;
		SetName(null);
		SetMent(null);
		HideChoice();
		if (btSkipObj.activeSelf)
		{
			btSkipObj.SetActive(false);
		}
		ActiveBtStoryBox(true);
	}

	public void SetName(string _name)
	{
		labelName.text = _name == null ? string.Empty : _name;
	}

	public void SetMent(string _ment)
	{
		labelMent.text = _ment == null ? string.Empty : _ment;
	}

	/// <summary>
	/// 선택지가 떠 있는 동안은 요청과 상관없이 탭을 받지 않는다.
	/// </summary>
	public void ActiveBtStoryBox(bool isActive)
	{
		isActiveBt = isActive;
		if (btStoryBox != null)
		{
			btStoryBox.isEnabled = IsActiveBt();
		}
	}

	private bool IsActiveBt()
	{
		return isActiveBt && currentLayout == null;
	}

	/// <summary>
	/// 스킵은 건너뛸 수 있는 줄이고, 이미 본 파일일 때만 보인다.
	/// </summary>
	public void ActiveBtSkip(string fileName, bool isSkip)
	{
		bool isActive = isSkip && IsMetDay(fileName);
		if (btSkipObj.activeSelf != isActive)
		{
			btSkipObj.SetActive(isActive);
		}
	}

	private bool IsMetDay(string fileName)
	{
		CharacterType characterData;
		return fileName != null && Singleton<SaveData>.Instance.characterdata.TryGetValue(who, out characterData) && characterData.IsMetDay(fileName);
	}

	/// <summary>
	/// 컷 애니메이션이 도는 동안 박스 탭을 막고, 끝나면 다시 받는다.
	/// </summary>
	public IEnumerator BtStoryBoxControlForAni(Animation ani)
	{
		ActiveBtStoryBox(false);
		while (ani != null && ani.isPlaying)
		{
			yield return null;
		}
		ActiveBtStoryBox(true);
	}

	public void OnClickStoryBox()
	{
		if (IsActiveBt())
		{
			storyManager.OnClickStoryBox();
		}
	}

	public void OnClickSkip()
	{
		if (btSkipObj.activeSelf)
		{
			storyManager.FastFoward();
		}
	}

	/// <summary>
	/// 비어 있지 않은 선택지만 보인다. CHARGECHOICE 줄이면 첫 선택지가 그 줄의 값(가격)을 내는 선택지가 된다.
	/// </summary>
	public void ShowChoice(string c1, string c2, string c3, int p1, int p2, int p3, StoryData data)
	{
		choiceCount = !string.IsNullOrEmpty(c3) ? 3 : (!string.IsNullOrEmpty(c2) ? 2 : 1);
		string[] ments = new string[] { c1, c2, c3 };
		Array.Resize(ref ments, choiceCount);
		points[0] = p1;
		points[1] = p2;
		points[2] = p3;

		HideChoice();
		ChoiceLayout layout = choiceLayouts[choiceLayouts.Length - 1];
		for (int i = 0; i < choiceLayouts.Length; i++)
		{
			if (choiceLayouts[i].choiceLabels.Length >= choiceCount)
			{
				layout = choiceLayouts[i];
				break;
			}
		}
		layout.SetValue(ments);

		chargePrice = GetChargePrice(data);
		CharacterType characterData;
		Singleton<SaveData>.Instance.characterdata.TryGetValue(who, out characterData);
		layout.ActiveChargeChoice(chargePrice >= 0 && characterData != null, chargePrice, characterData, storyManager.fileName);
		// 이미 만난 날이면 Choice1Layout 이 유료 선택지를 숨긴다
		Choice1Layout choice1Layout = layout as Choice1Layout;
		isChargeChoice = choice1Layout != null && choice1Layout.ChargeChoiceObj.activeSelf;

		currentLayout = layout;
		ActiveBtStoryBox(isActiveBt);
	}

	/// <summary>
	/// 선택 (0부터). 음수 포인트는 새드 포인트.
	/// </summary>
	public void OnClickChoice(int index)
	{
		if (currentLayout == null || index < 0 || index >= choiceCount)
		{
			return;
		}
		if (index == 0 && isChargeChoice)
		{
			// 돈이 모자라면 충전 안내 팝업이 뜨고 선택지는 그대로
			if (!Singleton<BaseSingleton>.Instance.IsEnoughMoney(chargePrice, true))
			{
				return;
			}
			Singleton<SaveData>.Instance.money -= chargePrice;
		}
		int point = Math.Abs(points[index]);
		bool isSadPoint = points[index] < 0;

		HideChoice();
		ActiveBtStoryBox(isActiveBt);
		if (point > 0)
		{
			ShowPoint(point, isSadPoint);
		}
		storyManager.ChoiceEnd(point, isSadPoint, (StoryChoiceType)((int)StoryChoiceType.CHOICE01 + index));
	}

	private void HideChoice()
	{
		currentLayout = null;
		for (int i = 0; i < choiceLayouts.Length; i++)
		{
			if (choiceLayouts[i].gameObject.activeSelf)
			{
				choiceLayouts[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// CHARGECHOICE 가 있는 액션 칸의 값이 가격. 없으면 -1.
	/// </summary>
	private int GetChargePrice(StoryData data)
	{
		string detail = null;
		if (data.action1 == StoryAction.CHARGECHOICE)
		{
			detail = data.action1_detail;
		}
		else if (data.action2 == StoryAction.CHARGECHOICE)
		{
			detail = data.action2_detail;
		}
		else
		{
			return -1;
		}
		int price;
		if (detail == null || !int.TryParse(detail.Trim(), out price))
		{
			price = 0;
		}
		return price;
	}

	private void ShowPoint(int point, bool isSadPoint)
	{
		if (pointPrefab == null)
		{
			return;
		}
		GameObject pointObj = UnityEngine.Object.Instantiate(pointPrefab);
		Transform tr = pointObj.transform;
		tr.parent = pointParentObj.transform;
		tr.localScale = Vector3.one;
		tr.localPosition = Vector3.zero;
		PointManager pointManager = pointObj.GetComponent<PointManager>();
		pointManager.SetValue(point, isSadPoint);
		// 하트 자신의 코루틴이라 박스가 꺼져도 사라진다
		pointManager.StartCoroutine(RemovePoint(pointManager));
	}

	private IEnumerator RemovePoint(PointManager pointManager)
	{
		yield return new WaitForSeconds(pointShowTime);
		if (pointManager != null)
		{
			pointManager.Destroy();
		}
	}
}
