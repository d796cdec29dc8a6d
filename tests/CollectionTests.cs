/*
 * Checks the collection scene reached from Main: its character tabs, cut buttons that stay locked
 * until a cut is saved, and ending buttons that only work once an ending is seen. Every test gets
 * the scene from OpenCollection, so progress is written into BOY1's save data before Main's button
 * opens the scene.
 */
using System;
using UnityEngine;
using Xunit;

public class CollectionTests
{
	/// <summary>Boots to Main, sets BOY1's progress and presses Main's collection button.</summary>
	static CollectionScene OpenCollection(Action<CharacterType> boy1 = null)
	{
		Main main = Game.BootToMain();
		boy1?.Invoke(Game.Save.characterdata[CharacterList.BOY1]);
		main.OnClickBtCollection();
		// One second lets the push into Collection finish before the current scene is cast.
		PlayerLoop.Run(1f);
		return (CollectionScene)BCSceneManager.Instance.CurrentScene();
	}

	static string Toast()
	{
		UILabel[] labels = Game.Popups.parentPopupObj.GetComponentsInChildren<UILabel>();
		// The last label under the popup parent belongs to the newest toast; null when no label is
		// there.
		return labels.Length > 0 ? labels[labels.Length - 1].text : null;
	}

	[Fact]
	public void CollectionOpensOnBoy1AndSwitchesTabs()
	{
		CollectionScene scene = OpenCollection();
		collectionViewLayout view = scene.viewLayout;
		Assert.Contains(Singleton<GetXmlData>.Instance.listProfileData[1].name, view.labelName.text);
		Assert.False(scene.tabLayout_Boy5.tabCollider.enabled);
		Assert.True(scene.talkbox_boy5Obj.activeSelf);

		scene.transform.Find("tab2").SendMessage("OnClick");
		Assert.Equal(CharacterList.BOY2, view.who);
		Assert.Contains(Singleton<GetXmlData>.Instance.listProfileData[2].name, view.labelName.text);
		scene.tabLayout_Boy5.SendMessage("OnClick");
		Assert.Equal(CharacterList.BOY2, view.who);

		view.OnClickBtAudio();
		Assert.True(AudioController.IsPlaying("BOY2_INTRODUCE"));
		Game.NoExceptions();
	}

	[Fact]
	public void CutButtonsShowToastWhenLockedAndIllustrationWhenSaved()
	{
		CollectionScene scene = OpenCollection(boy1 => boy1.AddCutSaveData(CutSaveType.SLEEP));
		BtCollectionImageLayout[] cuts = scene.viewLayout.btCollectionImageLayouts;
		// Saving the SLEEP cut unlocks the fifth button, index 4, while the first stays locked.
		Assert.True(cuts[0].lockObj.activeSelf);
		Assert.False(cuts[4].lockObj.activeSelf);

		cuts[0].button.SendMessage("OnClick");
		// A locked cut's toast is text92 formatted with the index-1 entries of both name lists,
		// which are BOY1's.
		Assert.Equal(string.Format(Localization.Get("text92"), Singleton<Strings>.Instance.BoyNames[1], Singleton<Strings>.Instance.BoyNamesAndString[1]), Toast());

		cuts[4].button.SendMessage("OnClick");
		PopupIllust illust = scene.viewLayout.popupManager.PopupIllust.GetComponent<PopupIllust>();
		Assert.True(illust.gameObject.activeSelf);
		Assert.NotNull(illust.image.sprite2D);
		Assert.True(illust.twinkleObj.activeSelf);
		illust.OnClickImage();
		PlayerLoop.Run(0.5f);
		Assert.False(illust.gameObject.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void SeenEndingReplaysItsStoryOverCollection()
	{
		CollectionScene scene = OpenCollection(boy1 => boy1.AddEndingSaveData(EndingType.HAPPY));
		BtEndingStoryLayout[] endings = scene.viewLayout.btEndingStoryLayouts;
		Assert.False(endings[0].button.isEnabled);
		Assert.True(endings[1].button.isEnabled);

		endings[0].button.SendMessage("OnClick");
		PlayerLoop.Run(0.5f);
		// The disabled ending button does nothing, so the collection stays current.
		Assert.Same(scene, BCSceneManager.Instance.CurrentScene());

		endings[1].button.SendMessage("OnClick");
		PlayerLoop.Run(0.5f);
		Assert.Equal("Story", BCSceneManager.Instance.CurrentScene().name);
		// Story is pushed over Collection, which stays on the stack but inactive.
		Assert.True(BCSceneManager.Instance.IsContainsScene("Collection"));
		Assert.False(scene.gameObject.activeSelf);
		Game.NoExceptions();
	}
}
