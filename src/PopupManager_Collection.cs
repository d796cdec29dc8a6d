/*
 * PopupManager variant holding the illustration popup that collectionViewLayout opens for unlocked
 * cuts.
 */
using UnityEngine;

public class PopupManager_Collection : PopupManager {

	public GameObject PopupIllust;
}
