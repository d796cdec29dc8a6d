using UnityEngine;
using System.Collections.Generic;

//재생 중인 음성 아이템의 자막: 각 줄은 앞 줄의 EndTime 부터 자기 EndTime 까지 보인다.
public class DV_VoiceSubTitle : Singleton<DV_VoiceSubTitle>
{
	//자막 라벨 (이 오브젝트가 아닌 자식에 둔다: 끌 때 그 오브젝트를 끈다)
	public UILabel labelSubTitle;

	private ItemData itemData;
	private List<SubTitleInfo> subTitles;

	private void Start()
	{
		if (itemData == null)
		{
			OffSubTitle();
		}
	}

	private void Update()
	{
		if (itemData == null)
		{
			return;
		}

		// The item stopped (or was destroyed) without Item_Play switching the subtitle off.
		if (itemData.itemState == ItemState.NONE)
		{
			OffSubTitle();
			return;
		}

		string text = null;
		float time = itemData.currentTime;
		for (int i = 0; i < subTitles.Count; i++)
		{
			if (time < subTitles[i].EndTime)
			{
				text = subTitles[i].subTitle;
				break;
			}
		}
		Show(text);
	}

	//재생을 시작한 아이템이 자기 자막을 넘긴다
	public void SetSubTitle(ItemData _itemData, List<SubTitleInfo> _subTitles)
	{
		itemData = _itemData;
		subTitles = _subTitles;
		Update();
	}

	public void OffSubTitle()
	{
		itemData = null;
		subTitles = null;
		Show(null);
	}

	private void Show(string _text)
	{
		if (labelSubTitle == null)
		{
			return;
		}
		labelSubTitle.text = _text != null ? _text : string.Empty;
		labelSubTitle.gameObject.SetActive(!string.IsNullOrEmpty(_text));
	}
}
