/*
 * Per-button state for collection images; collectionViewLayout sets isActive and lockObj by cut
 * type.
 */
using UnityEngine;

public class BtCollectionImageLayout : MonoBehaviour {

	public CutSaveType type;
	public UIButton button;
	public GameObject lockObj;
	public bool isActive = false;
}
