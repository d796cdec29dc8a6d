using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootShowsIntroThenIllustrationAndClickEntersMain()
	{
		Base baseScript = Game.Boot();
		GameObject illust = baseScript.illustObj;
		Assert.NotNull(GameObject.Find("Base/Intro").GetComponent<IntroManager>().image.sprite2D);
		Assert.False(illust.activeSelf);
		// Three simulated seconds cover the whole intro: by then it is removed, and the
		// illustration is shown with its title image.
		PlayerLoop.Run(3f);
		Assert.Null(GameObject.Find("Base/Intro"));
		Assert.True(illust.activeSelf);
		Assert.NotNull(illust.GetComponent<BaseIllustManager>().titleImage.sprite2D);

		baseScript.OnClickIllust();
		PlayerLoop.Step();
		Assert.Equal("SceneDisappear", baseScript.sceneChangeAni.lastState);
		Assert.True(Singleton<BaseBannerManager>.Instance.bannerObj.activeSelf);
		PlayerLoop.Run(1f);
		Assert.Equal("Main", BCSceneManager.Instance.CurrentScene().name);
		Assert.True(Main.mMainStartFlag);
		Assert.Equal("SceneAppear", baseScript.sceneChangeAni.lastState);
		Assert.Contains("SceneStack : Main", Debug.lines);

		// The button is held for a single Step and then released, so one press frame reaches the
		// touch handling, which places the effect at the mouse position.
		Input.mousePosition = new Vector3(10, 20, 0);
		Input.SetMouseButton(0, true);
		PlayerLoop.Step();
		Input.SetMouseButton(0, false);
		TouchObjManager touch = baseScript.touchPrefabParent.GetComponentInChildren<TouchObjManager>();
		Assert.Equal(new Vector3(10, 20, 0), touch.transform.position);
		PlayerLoop.Run(2.6f);
		// A destroyed UnityEngine.Object equals null only through its overloaded ==, so the kept
		// reference is checked with == rather than Assert.Null.
		Assert.True(touch == null);
		Game.NoExceptions();
	}

	[Fact]
	public void ScenesPushPopForNameReplaceAndExit()
	{
		Game.BootToMain();
		Game.CloseCoinOffer();
		BCSceneManager manager = BCSceneManager.Instance;
		List<string> events = new List<string>();
		manager.SceneChageStart += name => events.Add("start " + name);
		manager.SceneChageEnd += name => events.Add("end " + name);
		BCScene main = manager.CurrentScene();
		Dictionary<string, object> data = new Dictionary<string, object> { { "who", 1 } };

		manager.Action(BCSceneManager.ACTION.ACTION_PUSH, "Voice", data);
		// The push is still running at 0.4 s and done by 0.6 s, so the current scene changes only
		// once the transition ends.
		PlayerLoop.Run(0.4f);
		Assert.Equal("Main", manager.CurrentScene().name);
		PlayerLoop.Run(0.2f);
		Assert.Equal("Voice", manager.CurrentScene().name);
		Assert.Same(data, manager.CurrentScene().data);
		Assert.False(main.gameObject.activeSelf);
		Assert.Equal(new[] { "start Voice", "end Voice" }, events);

		manager.Action(BCSceneManager.ACTION.ACTION_PUSH, "Collection", null);
		PlayerLoop.Run(1f);
		// Popping for the name Main removes both Voice and Collection from above it and
		// reactivates the very same Main object.
		manager.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, "Main", null);
		PlayerLoop.Run(1f);
		Assert.Same(main, manager.CurrentScene());
		Assert.True(main.gameObject.activeSelf);
		Assert.False(manager.IsContainsScene("Voice") || manager.IsContainsScene("Collection"));

		manager.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Voice", null);
		PlayerLoop.Run(1f);
		Assert.Equal("Voice", manager.CurrentScene().name);
		Assert.True(main == null);

		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(0.5f);
		Assert.True(Application.quitCalled);
		Game.NoExceptions();
	}

	[Fact]
	public void PopupsStackWaitAndCloseOnBack()
	{
		// A Main whose own popups are done: resources loaded, review done.
		string folder = Game.NewSaveFolder();
		// The first boot only creates the save in this folder, so the flags can be set on it
		// before BootToMain reads the same folder.
		Game.Boot(folder);
		Game.Save.resourceDownlodeVersion = Game.Save.resourceDownloadVersion_Last;
		Game.Save.isReview = true;
		Game.BootToMain(folder);
		Game.CloseCoinOffer();
		PlayerLoop.Run(2f);
		PopupManager_Base popups = Game.Popups;
		List<PopupRespond> responds = new List<PopupRespond>();
		popups.OpenPopup(popups.popupWarnObj, (respond, obj) => responds.Add(respond), new WarnSendData { description = "first" });
		// Opened with the trailing true, the second popup waits inactive while the warning is open
		// and appears once it closes.
		popups.OpenPopup(popups.popupLeakMoneyObj, (respond, obj) => responds.Add(respond), null, true);
		PlayerLoop.Step();
		Assert.Same(BCSceneManager.Instance.CurrentScene(), popups.currentScene);
		Assert.Equal("first", popups.popupWarnObj.GetComponent<PopupWarn>().labelText.text);
		Assert.False(popups.popupLeakMoneyObj.activeSelf);

		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(0.5f);
		Assert.Equal(new[] { PopupRespond.CANCEL }, responds);
		Assert.True(popups.popupLeakMoneyObj.activeSelf);
		Assert.Equal("Main", BCSceneManager.Instance.CurrentScene().name);

		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(0.5f);
		Assert.Equal(new[] { PopupRespond.CANCEL, PopupRespond.CANCEL }, responds);
		Assert.False(popups.popupLeakMoneyObj.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void ToastShowsThenDisappears()
	{
		Game.BootToMain();
		Game.Popups.CreateToastMessage("hello", 3f);
		UIPanel toast = Game.Popups.parentPopupObj.GetComponentInChildren<UIPanel>();
		Assert.Equal(Singleton<BaseSingleton>.Instance.depthOfToastMessage, toast.depth);
		Assert.Equal("hello", toast.GetComponentInChildren<UILabel>().text);
		PlayerLoop.Run(2.9f);
		Assert.True(toast != null);
		PlayerLoop.Run(0.2f);
		Assert.True(toast == null);
		Game.NoExceptions();
	}

	[Fact]
	public void ServerTimeRetriesAfterErrorThenFollowsServer()
	{
		int calls = 0;
		// The answer throws on calls 1 and 2 (++calls gives 1 and 2, both below 3) and returns the
		// JSON on call 3; the WWW constructor turns each throw into an error string.
		WWW.RegisterServer("http://flaky.standin.local/", www => ++calls < 3 ? throw new Exception("timeout") : "{\"data\":{\"Date\":\"2030-01-02 03:04:05\"}}");
		PlayerLoop.Reset();
		Application.persistentDataPath = Game.NewSaveFolder();
		Scenes.BuildBase();
		// The URL is set after BuildBase but before any frame runs, so the time check sends its
		// requests to the flaky server.
		Singleton<BaseSingleton>.Instance.SERVER_TIMECHK_URL = "http://flaky.standin.local/";
		PlayerLoop.Run(0.5f);
		Assert.Equal(3, calls);
		Assert.True(Singleton<TimeManager>.Instance.isSuccess);
		// The server sent 03:04:05, but Date equals midnight of that day, so only the date part is
		// kept.
		Assert.Equal(new DateTime(2030, 1, 2), Singleton<TimeManager>.Instance.Date);
		Game.NoExceptions();
	}

	[Fact]
	public void CouponIdIssuedOnceAndKept()
	{
		string folder = Game.NewSaveFolder();
		Game.Boot(folder);
		PlayerLoop.Run(1f);
		string id = Singleton<CouponID>.Instance.UserID;
		Assert.NotEmpty(id);
		Assert.Equal(id, Game.Save.userId);

		Game.Boot(folder);
		PlayerLoop.Run(1f);
		Assert.Equal(id, Singleton<CouponID>.Instance.UserID);
		Assert.Empty(WWW.requests.FindAll(url => url.EndsWith("idcreate")));

		// A request that fails is retried, and the caller still hears of the id.
		int calls = 0;
		// Here only call 1 throws, and call 2 answers with the id retried.
		WWW.RegisterServer("http://flaky-coupon.standin.local/", www => ++calls < 2 ? throw new Exception("timeout") : "{\"id\":\"retried\",\"state\":\"0\"}");
		BecomeSDK.HttpConnect.baseUrl = "http://flaky-coupon.standin.local/";
		bool done = false;
		Singleton<CouponID>.Instance.getUserID(() => done = true);
		PlayerLoop.Run(0.5f);
		Assert.True(done);
		Assert.Equal("retried", Singleton<CouponID>.Instance.UserID);
		Game.NoExceptions();
	}
}
