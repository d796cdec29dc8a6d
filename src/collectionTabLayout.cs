/*
 * Tab component holding the character that CollectionScene.ChangeTab switches the profile view to.
 */
using UnityEngine;

public class collectionTabLayout : MonoBehaviour {
	
	public CharacterList who;
}
