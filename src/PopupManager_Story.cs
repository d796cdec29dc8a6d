/*
 * Extends PopupManager by adding one public GameObject field, PopupIsBuyNoteObj.
 */
using UnityEngine;

public class PopupManager_Story : PopupManager {

	public GameObject PopupIsBuyNoteObj;
}
