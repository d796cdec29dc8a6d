/*
 * Shows a full illustration whose image path comes in as the layer data. It hides the scene banner
 * while open and restores it when disabled.
 */
using UnityEngine;

public class PopupIllust : BCLayer {

	public UI2DSprite image;
	public GameObject twinkleObj;
	public UI2DSprite spriteTwinkle;

	public override void StartLayer () {
		base.StartLayer ();

		// The data must be a string path, such as the non-icon cut name built by
		// collectionViewLayout.
		string imagePath = (string)data;
		Sprite sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle (imagePath);


		if (sprite != null) {
			image.sprite2D = sprite;
			image.MakePixelPerfect ();
		}

		// Sleep cut names contain "sleep", so only they get the extra twinkle overlay; the overlay
		// stays hidden if that sprite fails to load.
		if (imagePath.Contains ("sleep")) {
			Sprite twinkleSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle ("sleep_full_all");

			if (twinkleSprite != null) {
				spriteTwinkle.sprite2D = twinkleSprite;
				twinkleObj.SetActive (true);
			}
		} else {
			twinkleObj.SetActive (false);
		}

		Singleton<BaseBannerManager>.Instance.ActiveBanner (false, BCSceneManager.Instance.CurrentScene ().name);
	}

	void OnDisable () {
		Singleton<BaseBannerManager>.Instance.ActiveBanner (true, BCSceneManager.Instance.CurrentScene ().name);
	}

	/// <summary>
	/// Tapping the image closes the popup with CANCEL.
	/// </summary>
	public void OnClickImage () {
		base.EndLayer (PopupRespond.CANCEL);
	}
}
