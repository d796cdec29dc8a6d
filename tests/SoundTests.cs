/*
 * Tests sound through BaseSingleton and AudioController, the settings slider, the terms web view
 * and the screenshot file. Make creates a component on an inactive GameObject so the test can set
 * its fields before activating it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests
{
	static T Make<T>(string name = "obj") where T : Component
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return Scenes.Add<T>(obj);
	}

	static float Volume(SettingSoundType type)
	{
		// Each sound type's category is looked up by its enum name.
		return AudioController.GetCategory(type.ToString()).Volume;
	}

	[Fact]
	public void NewBgmReplacesOldAndVoiceDucksItUntilItEnds()
	{
		Game.BootToMain();
		BaseSingleton sound = Singleton<BaseSingleton>.Instance;
		Assert.True(AudioController.IsPlaying("bgm_main"));

		// bgm_mobile gets its clip (from Resources) when it is first played by name.
		sound.SoundPlay("bgm_mobile", SettingSoundType.BGM);
		// With true, bgm_main starts while bgm_mobile keeps playing.
		sound.SoundPlay("bgm_main", SettingSoundType.BGM, true);
		Assert.True(AudioController.IsPlaying("bgm_mobile"));
		AudioObject bgm = AudioController.GetPlayingAudioObjectsInCategory("BGM").Find(o => o.audioID == "bgm_main");
		// Without it, bgm_mobile stops. The bgm_main object found before is still first in BGM, so
		// it was kept and not restarted.
		sound.SoundPlay("bgm_main", SettingSoundType.BGM);
		Assert.False(AudioController.IsPlaying("bgm_mobile"));
		Assert.Same(bgm, AudioController.GetPlayingAudioObjectsInCategory("BGM")[0]);

		// The Voice scene plays its BGM and the voice from the downloaded bundles.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Voice", null);
		PlayerLoop.Run(1f);
		Assert.False(AudioController.IsPlaying("bgm_main"));
		Assert.True(AudioController.IsPlaying("bgm_sleep"));
		// A name with no audio item plays nothing.
		sound.SoundPlay("no_such_sound", SettingSoundType.EFFECT);

		sound.SoundPlay("BOY1_INTRODUCE", SettingSoundType.VOICE);
		Assert.True(AudioController.IsPlaying("BOY1_INTRODUCE"));
		// The voice lowers BGM to 0.3 while it plays, and BGM is back to 1 once the voice ends
		// within 1.5 seconds.
		Assert.Equal(0.3f, Volume(SettingSoundType.BGM));
		PlayerLoop.Run(1.5f);
		Assert.False(AudioController.IsPlaying("BOY1_INTRODUCE"));
		Assert.Equal(1f, Volume(SettingSoundType.BGM));

		// Stopping the category empties it and clears currentBgmName.
		sound.StopAudioCategory(SettingSoundType.BGM);
		Assert.Empty(AudioController.GetPlayingAudioObjectsInCategory("BGM"));
		Assert.Null(sound.currentBgmName);
		Game.NoExceptions();
	}

	[Fact]
	public void BgmClipAddedFromBundleLoops()
	{
		Game.BootToMain();
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, "Voice", null);
		PlayerLoop.Run(1f);
		// Adds bgm_extra to the BGM category. It is still playing three seconds later, which the
		// test takes as looping.
		Singleton<BaseSingleton>.Instance.setAudioClip("BGM", "bgm_extra");
		AudioController.Play("bgm_extra");
		PlayerLoop.Run(3f);
		Assert.True(AudioController.IsPlaying("bgm_extra"));
	}

	[Fact]
	public void SettingsPopupFromMainMovesTheBgmVolumeHeardAfterARestart()
	{
		string folder = Game.NewSaveFolder();
		Main main = Game.BootToMain(folder);
		main.OnClickBtSetting();
		GameObject popup = main.popupManager.PopupSettingObj;
		PopupSettingSliderLayout bgm = System.Array.Find(popup.GetComponentsInChildren<PopupSettingSliderLayout>(), layout => layout.settingSoundType == SettingSoundType.BGM);
		Assert.Equal(1f, bgm.slider.value);
		// Moving the slider changes the category volume at once, and Escape closes the popup.
		bgm.slider.value = 0.4f;
		Assert.Equal(0.4f, Volume(SettingSoundType.BGM));
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(0.5f);
		Assert.False(popup.activeSelf);

		// The phone's locale changes (decimal comma, other date order) before the restart.
		Game.InCulture("de-DE", () => Game.Boot(folder));
		Assert.Equal(0.4f, Volume(SettingSoundType.BGM));
		Game.NoExceptions();
	}

	[Fact]
	public void TermsLoadIntoWebViewAndOkStoresFlag()
	{
		Game.BootToMain();
		TermPolicyPopUp terms = Make<TermPolicyPopUp>("Terms");
		// The texture's size and position are set before activation, and the web view's margins
		// are checked after.
		terms.texture.width = 600;
		terms.texture.height = 1000;
		terms.texture.transform.position = new Vector3(360, 640, 0);
		terms.gameObject.SetActive(true);
		PlayerLoop.Run(1f);
		Assert.Same(GameObject.Find("Base/Camera").GetComponent<Camera>(), terms.uiCamera);
		Assert.False(terms.checkSprite.gameObject.activeSelf);
		Assert.StartsWith("http://admin.terms-host.example/", terms.wView.url);
		Assert.Equal(new[] { 60, 140, 60, 140 }, terms.wView.margins);

		// OK stores 1 under the terms flag key in PlayerPrefs and hides the popup.
		terms.OnClickTermsOk();
		PlayerLoop.Run(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("TermsCheckFlagKey", 0));
		Assert.False(terms.gameObject.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void ScreenshotWritesPngOfBoxSize()
	{
		Game.Boot();
		screenShot shot = Make<screenShot>();
		shot.gameObject.AddComponent<Camera>();
		// The box collider sets the capture size. The sprite, the file name and every pixel (all
		// the camera's background colour) match the 64 by 32 box.
		shot.gameObject.AddComponent<BoxCollider>().size = new Vector3(64, 32, 1);
		shot.gameObject.SetActive(true);
		Sprite sprite = shot.takeScreenShotFile();
		Assert.Equal(new Rect(0, 0, 64, 32), sprite.rect);
		Assert.All(sprite.texture.uploadedPixels, c => Assert.Equal(shot.GetComponent<Camera>().backgroundColor, c));
		string file = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "screen_64x32_*.png"));
		byte[] png = File.ReadAllBytes(file);
		// PNG stores width and height as big-endian in bytes 16 to 23. For sizes under 256 their
		// low bytes, 19 and 23, hold 64 and 32.
		Assert.Equal(64, png[19]);
		Assert.Equal(32, png[23]);
		Game.NoExceptions();
	}
}
