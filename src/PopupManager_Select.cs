/*
 * Adds the select popup object to the base popup manager.
 */
using UnityEngine;

public class PopupManager_Select : PopupManager {
    public GameObject popupSelect;
}
