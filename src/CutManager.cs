/*
 * Plays a story cut animation and shows its image. SetValue loads a sprite from the asset bundle
 * only when the name changed, then sets the panel depth from the cut state. Non-NORMAL cuts get
 * depth 55, a back button and a hidden banner, and OnDisable shows the banner again.
 */
using UnityEngine;

public class CutManager : MonoBehaviour {
	public Animation ani;
	public UI2DSprite image;
	public string imageName;
	public string currentImageName;
	public StoryBoxManager storyBoxManager;
	public CutState cutState;
	public UIPanel panel;
	public GameObject btBackObj;

	protected virtual void OnEnable () {
		ani.Play ();

		// 스토리박스 조정
		StartCoroutine (storyBoxManager.BtStoryBoxControlForAni (ani));
	}

	protected virtual void OnDisable () {
		Singleton<BaseBannerManager>.Instance.ActiveBanner (true, BCSceneManager.Instance.CurrentScene ().name);
	}

	public virtual void SetValue (StoryAction _action, string _imageName, CutState _cutState) {
		// The check uses the untrimmed request, but imageName stores the loaded sprite's own name.
		if (image != null && imageName != _imageName) {
			_imageName = _imageName.Trim ();
			var _image = Singleton<AssetBundleManager>.Instance.getObject (_imageName, typeof(Sprite)) as Sprite;
			if (_image != null) {
				image.sprite2D = _image;
				imageName = _image.name;
			}
		}
		// The requested name is trimmed only when a load was attempted, and it is kept even if the
		// load failed.
		currentImageName = _imageName;
		cutState = _cutState;

		SetPanelDepth ();
	}

	void SetPanelDepth () {
		if (cutState == CutState.NORMAL){
			panel.depth = 3;
			if (btBackObj != null)
				btBackObj.SetActive (false);
		}
		else {
			panel.depth = 55;
			if (btBackObj != null)
				btBackObj.SetActive (true);
			Singleton<BaseBannerManager>.Instance.ActiveBanner (false, BCSceneManager.Instance.CurrentScene ().name);
		}
	}
}
