/*
 * Preview version of the character manager that applies every slot of one saved look set to the
 * character, then makes the object visible if it is hidden.
 */
using UnityEngine;

public class CharacterManager_Preview : CharacterManager
{
	public void SetLookPreview(int _setId)
	{
		// Each spriteLook index is cast to LookChangeItemType, so the enum order must match the
		// spriteLook array order.
		for (int i = 0; i < spriteLook.Length; i++)
		{
			LookChangeItemType itemType = (LookChangeItemType)i;
			SetLook(itemType, Singleton<SaveData>.Instance.characterdata[who].GetLookChangeItemValue(itemType, _setId));
		}
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
	}

	protected override void SetLook(LookChangeItemType _itemType, int _id)
	{
		base.SetLook(_itemType, _id);
	}
}
