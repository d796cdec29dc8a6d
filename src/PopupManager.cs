/*
 * Opens popup layers: a prefab popup is cloned under parentPopupObj, and a scene popup is reused
 * and activated. The layer then receives its callback and data and is registered with currentScene
 * as a normal or waiting layer.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {

	public Transform parentPopupObj;

	public BCScene currentScene;

	public delegate void CALLBACK(PopupRespond respond, object obj);

	public virtual void OpenPopup (GameObject popupObj, CALLBACK callback = null, object data = null, bool isWaitLayer = false, BCScene _currentScene = null) {
		GameObject newLayer = null;

		if (popupObj.GetComponent<BCLayer>().isPrefab) {
			newLayer = CreatePopupPrefab (popupObj);
		} else {
			newLayer = popupObj;

			Debug.Log ("obj.activeSelf : " + newLayer.activeSelf);

			if (!newLayer.activeSelf) {
				newLayer.SetActive (true);
			}
		}

		// The callback and data are set before the layer is added to the scene, so they are in
		// place when the layer starts.
		newLayer.GetComponent<BCLayer> ().SetBaseData (callback, data);

		// If currentScene is null, the layer is shown but never registered.
		if (currentScene != null) {
			if (!isWaitLayer) {
				currentScene.AddLayer (newLayer.GetComponent<BCLayer> ());
			} else {
				currentScene.AddWaitLayer (newLayer.GetComponent<BCLayer> ());
			}
		}
	}

	protected GameObject CreatePopupPrefab (GameObject popupObj) {
		GameObject clone = Instantiate (popupObj);
		Transform clonetransform = clone.transform;

		// Assigning parent keeps the world transform, so scale and position are reset to fit the
		// parent.
		clonetransform.parent = parentPopupObj;
		clonetransform.localScale = Vector3.one;
		clonetransform.localPosition = Vector3.zero;

		return clone;
	}
}
