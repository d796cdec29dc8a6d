using UnityEngine;

/// <summary>
/// Plays the popup sound each time the object is first started, not on every re-enable.
/// </summary>
public class PopupSkinshipDescription : MonoBehaviour {

    void Start() {
        Singleton<BaseSingleton>.Instance.SoundPlay("popup", SettingSoundType.EFFECT);
    }

	/// <summary>
	/// UI툴 버튼 참조 함수
	/// </summary>
	public void InActiveObj () {
		// Hides instead of destroying so Skinship can reactivate the same object.
		this.gameObject.SetActive (false);
	}


}
