/*
 * Builds and drives the look-change panel for the character of roomNight. Start records the saved
 * worn set and spawns one item per set after index 0. It keeps the open button and animator off
 * for half a second, then SetEnable shows the panel in its current state. OnClickBtOpen toggles
 * between OPEN and CLOSE, and each state picks both the button sprite and the animation by index.
 * While enabled, the component listens for premium-state changes and refreshes only the items
 * whose worn status may have changed.
 */
using UnityEngine;

public class LookChangeItemManager : MonoBehaviour
{
	public RoomNight roomNight;

	public Transform parentOfItems;

	public GameObject lookChangeItemPrefab;

	public UIGrid grid;

	/// <summary>
	/// Indexed by the integer value of LookChangeItemViewState, so the enum's OPEN/CLOSE order must
	/// match this array and imageName.
	/// </summary>
	private string[] aniName = new string[2]
	{
		"LookChangeItemViewAni_OPEN",
		"LookChangeItemViewAni_CLOSE"
	};

	/// <summary>
	/// Uses the same state indexing as aniName.
	/// </summary>
	private string[] imageName = new string[2]
	{
		"p05_btn_c_1",
		"p05_btn_c_2"
	};

	/// <summary>
	/// Starts at enum value 0, so the first SetItemView uses index 0 of both arrays.
	/// </summary>
	private LookChangeItemViewState lookChangeItemViewState;

	public Animator ani;

	public UIButton btOpen;

	public UISprite btImage;

	public int wearItemIndex;

	public GameObject lookChangeGuideMessageObj;

	private void Start()
	{
		wearItemIndex = Singleton<SaveData>.Instance.characterdata[roomNight.who].wearItemData;
		InitItem();
		ani.enabled = false;
		btOpen.isEnabled = false;
		// The method name string must match SetEnable; until it runs, clicks on the open button
		// and the panel animation stay disabled.
		Invoke("SetEnable", 0.5f);
	}

	private void OnEnable()
	{
		Base.ChangePremiumState += RefreshItemValue;
	}

	private void OnDisable()
	{
		Base.ChangePremiumState -= RefreshItemValue;
	}

	private void SetEnable()
	{
		if (!btOpen.isEnabled)
		{
			btOpen.isEnabled = true;
		}
		if (!ani.enabled)
		{
			ani.enabled = true;
		}
		SetItemView();
	}

	private void SetItemView()
	{
		btImage.spriteName = imageName[(int)lookChangeItemViewState];
		ani.Play(aniName[(int)lookChangeItemViewState]);
	}

	public void OnClickBtOpen()
	{
		switch (lookChangeItemViewState)
		{
		case LookChangeItemViewState.OPEN:
			lookChangeItemViewState = LookChangeItemViewState.CLOSE;
			lookChangeGuideMessageObj.SetActive(false);
			break;
		case LookChangeItemViewState.CLOSE:
			lookChangeItemViewState = LookChangeItemViewState.OPEN;
			lookChangeGuideMessageObj.SetActive(true);
			break;
		}
		SetItemView();
	}

	private void InitItem()
	{
		// Starts at 1, so the set at index 0 gets no item. With 4 sets in the list, items 1 to 3
		// are created, each receiving its i through Init.
		for (int i = 1; i < roomNight.listLookChangeSetData.Count; i++)
		{
			GameObject itemObj = Object.Instantiate(lookChangeItemPrefab);
			itemObj.transform.parent = parentOfItems;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = Vector3.one;
			itemObj.GetComponent<LookChangeItem>().Init(i, roomNight);
		}
		// Lays out the children once, after all of them are parented.
		grid.Reposition();
	}

	public void RefreshItemValue()
	{
		// Only the previously worn and the newly worn items can change their display, so just
		// those get SetValue. If the index did not change, both tests match the same single item.
		int oldWearItemIndex = wearItemIndex;
		wearItemIndex = Singleton<SaveData>.Instance.characterdata[roomNight.who].wearItemData;
		for (int i = 0; i < parentOfItems.childCount; i++)
		{
			LookChangeItem item = parentOfItems.GetChild(i).GetComponent<LookChangeItem>();
			if (item.index == oldWearItemIndex || item.index == wearItemIndex)
			{
				item.SetValue();
			}
		}
	}
}
