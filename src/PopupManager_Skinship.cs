/*
 * Holds the description popup object that Skinship periodically shows and hides.
 */
using UnityEngine;

public class PopupManager_Skinship : MonoBehaviour {

	public GameObject popupSkinshipDescriptionObj;

}
