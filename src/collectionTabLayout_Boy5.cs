/*
 * Locks or unlocks the fifth character's tab by toggling its collider and swapping sprite and
 * label colours. The two-entry arrays are indexed by the state enum, LOCK = 0 and UNLOCK = 1, so
 * their order must match it.
 */
using UnityEngine;

public class collectionTabLayout_Boy5 : collectionTabLayout {

	public enum TabBoy5LayoutState {
		LOCK,
		UNLOCK
	}

	public TabBoy5LayoutState state;

	public UISprite btImage;
	public BoxCollider2D tabCollider;
	public UILabel labelName;

	/// <summary>
	/// Index 0 is the locked sprite and index 1 the unlocked one.
	/// </summary>
	string[] btName = new string[2] { "p25_btn_a_x", "p25_btn_a" };

	Color[] labelColor = new Color[2] { new Color (255/255f, 255/255f, 255/255f), new Color (192/255f, 221/255f, 255/255f) };
	Color[] labelEffectColor = new Color[2] { new Color (143/255f, 145/255f, 161/255f), new Color (52/255f, 70/255f, 155/255f) };

	public void SetActive (bool isActive) {
		tabCollider.enabled = isActive;
		if (isActive) {
			state = TabBoy5LayoutState.UNLOCK;
		} else {
			state = TabBoy5LayoutState.LOCK;
		}

		// For example, unlocking gives idx 1, which selects "p25_btn_a" and the second colour
		// pair.
		int idx = (int)state;

		labelName.color = labelColor [idx];
		labelName.effectColor = labelEffectColor [idx];

		btImage.spriteName = btName [idx];
	}
}
