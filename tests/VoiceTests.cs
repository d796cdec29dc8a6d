/*
 * Tests BOY1's Skinship and Voice scenes and Main's down button, checking AudioController
 * playback, labels, money, membership points and listBook. Open boots to Main, picks BOY1, lets a
 * callback change BOY1's data before the push, then pushes the named scene and returns it cast to
 * the expected type. OpenBookItem builds on Open to switch to the book tab and fetch one book
 * entry by index. Tests press buttons directly and advance PlayerLoop time.
 */
using System;
using UnityEngine;
using Xunit;

public class VoiceTests
{
	/// <summary>Boots to Main, picks BOY1 and pushes the scene, as RoomNight's buttons do.</summary>
	static T Open<T>(string name, Action<CharacterType> boy1 = null) where T : BCScene
	{
		Game.BootToMain();
		Game.Save.who = CharacterList.BOY1;
		// Runs before the push, so the scene sees the changed data when it loads, such as a met
		// day that unlocks touches.
		boy1?.Invoke(Game.Save.characterdata[CharacterList.BOY1]);
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, name, null);
		PlayerLoop.Run(1f);
		return (T)BCSceneManager.Instance.CurrentScene();
	}

	static ItemData OpenBookItem(int index)
	{
		Open<Voice>("Voice");
		// SendMessage calls OnClickBtBook on the box found by path; 0.2 seconds let the list
		// appear before Find looks up BOY1_BOOK_index.
		GameObject.Find("Voice/box").SendMessage("OnClickBtBook");
		PlayerLoop.Run(0.2f);
		return GameObject.Find("BOY1_BOOK_" + index).GetComponent<ItemData>();
	}

	[Fact]
	public void SkinshipShowsOnlyUnlockedTouchesAndTheirReaction()
	{
		// Day 1 unlocks TOUCHHEAD and TOUCHHAND.
		Skinship scene = Open<Skinship>("Skinship", boy1 => boy1.AddListMetDay(1, StoryType.COMMON, EndingType.NONE, "BOY1_1", CharacterList.BOY1, false, false));
		BtSkinshipLayout head = scene.btSkinshipLayout[0], lean = scene.btSkinshipLayout[1];
		Assert.False(head.LockObj.activeSelf);
		Assert.True(lean.LockObj.activeSelf);
		Assert.Equal(new Vector3(204, 481, 0), head.transform.localPosition);
		// With nothing selected, the description popup shows after 2 seconds.
		PlayerLoop.Run(2f);
		GameObject description = scene.popupManager.popupSkinshipDescriptionObj;
		Assert.True(description.activeSelf);

		// The locked button does nothing: the selection view stays hidden.
		lean.OnClickBtSkinship();
		Assert.False(scene.SelectObj.activeSelf);

		head.OnClickBtSkinship();
		SkinshipData data = scene.currentSkinshipData;
		// The chosen data is one of BOY1's first two skinship entries, matching the two touches
		// day 1 unlocks.
		Assert.Contains(data, Singleton<GetXmlData>.Instance.dicSkinshipData[CharacterList.BOY1].GetRange(0, 2));
		Assert.True(scene.SelectObj.activeSelf);
		Assert.False(description.activeSelf);
		Assert.Equal(data.actionDescription, scene.labelAction.text);
		Assert.False(scene.dialogueObj.activeSelf);
		// The reaction dialogue appears only after a delay, hence the 2.1 second run.
		PlayerLoop.Run(2.1f);
		Assert.True(scene.dialogueObj.activeSelf);
		Assert.Equal(data.ment, scene.labelMent.text);
		scene.OnClickBtVoice();
		Assert.True(AudioController.IsPlaying(data.voiceFileName));

		// Backing out stops the voice at once and brings the description back after 2.1 seconds.
		scene.OnClickSelectBtBack();
		Assert.True(scene.NSelectObj.activeSelf);
		Assert.False(AudioController.IsPlaying(data.voiceFileName));
		PlayerLoop.Run(2.1f);
		Assert.True(description.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void SkinshipVoicePressedTwiceGivesTheBgmItsVolumeBackWhenBothEnd()
	{
		Skinship scene = Open<Skinship>("Skinship", boy1 => boy1.AddListMetDay(1, StoryType.COMMON, EndingType.NONE, "BOY1_1", CharacterList.BOY1, false, false));
		// Read before any voice plays, so the final check compares with the volume before both
		// presses.
		float bgm = AudioController.GetCategory("BGM").Volume;
		scene.btSkinshipLayout[0].OnClickBtSkinship();
		PlayerLoop.Run(2.1f);
		scene.OnClickBtVoice();
		PlayerLoop.Run(0.2f);
		scene.OnClickBtVoice();
		// Two overlapping voices both play; once both end, the BGM volume must equal the starting
		// value.
		Assert.Equal(2, AudioController.GetPlayingAudioObjectsInCategory("VOICE").Count);
		PlayerLoop.Run(5f);
		Assert.Empty(AudioController.GetPlayingAudioObjectsInCategory("VOICE"));
		Assert.Equal(bgm, AudioController.GetCategory("BGM").Volume);
	}

	[Fact]
	public void VoiceBoxOpensTheChosenTabList()
	{
		Voice scene = Open<Voice>("Voice");
		VoiceBoxManager box = scene.GetComponentInChildren<VoiceBoxManager>();
		VoiceViewManager[] lists = box.voiceViewTabManager.voiceViewManagers;
		Assert.NotNull(scene.character.imageBg.sprite2D);

		box.OnClickBtBook();
		PlayerLoop.Run(0.2f);
		Assert.False(box.boxViewObj[0].activeSelf);
		// The book tab lists 7 items and the song tab 5, and opening one tab hides the other's
		// list.
		Assert.Equal(7, lists[0].GetComponentsInChildren<ItemData>().Length);
		Assert.False(lists[1].gameObject.activeSelf);

		box.OnClickBtSong();
		PlayerLoop.Run(0.2f);
		Assert.False(lists[0].gameObject.activeSelf);
		Assert.Equal(5, lists[1].GetComponentsInChildren<ItemData>().Length);
		Game.NoExceptions();
	}

	[Fact]
	public void BuyingABookItemNeedsEnoughMoney()
	{
		ItemData item = OpenBookItem(1);
		Voice scene = (Voice)BCSceneManager.Instance.CurrentScene();
		PopupIsBuyAudioItem popup = scene.popupManager.popupIsBuyAudioItemObj.GetComponent<PopupIsBuyAudioItem>();

		// Book 1 costs 100; with 0 money, Yes opens the leak popup and the item stays unbought.
		item.itemNone.OnClickBtPlay();
		Assert.Equal("100", popup.labelItemPrice.text);
		popup.OnClickBtYes();
		PlayerLoop.Run(0.5f);
		Assert.True(Game.Popups.popupLeakMoneyObj.activeSelf);
		Assert.True(item.itemNone.gameObject.activeSelf);
		Assert.Equal(0, Game.Save.money);

		// With 150, buying leaves 50, adds 5 membership points, adds 1 to listBook and switches
		// the item to PLAY.
		Game.Save.money = 150;
		long points = Game.Save.membershipPoint;
		item.itemNone.OnClickBtPlay();
		popup.OnClickBtYes();
		PlayerLoop.Run(0.5f);
		Assert.Equal(50, Game.Save.money);
		Assert.Equal(points + 5, Game.Save.membershipPoint);
		Assert.Contains(1, Game.Save.characterdata[CharacterList.BOY1].listBook);
		Assert.Equal(ItemState.PLAY, item.itemState);
		Assert.True(item.itemPlay.gameObject.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void BoughtItemPlaysWithSubtitlesToItsEnd()
	{
		// Book 0 is free.
		ItemData item = OpenBookItem(0);
		UILabel subTitle = Singleton<DV_VoiceSubTitle>.Instance.labelSubTitle;
		Assert.True(item.itemPlay.gameObject.activeSelf);
		item.OnClickBtPlay();
		Assert.True(item.isPlaying());
		PlayerLoop.Run(0.3f);
		Assert.Equal("从前，有一颗小星星。", subTitle.text);
		// The slider follows playback progress, so 0.3 seconds in it lies between 0.2 and 0.4.
		Assert.InRange(item.itemPlay.slider.value, 0.2f, 0.4f);

		// Seeking with the slider moves the playing clip.
		item.itemPlay.slider.value = 0.6f;
		item.itemPlay.OnClickSlider();
		Assert.InRange(item.currentTime, 0.59f, 0.61f);
		// One step lets the subtitle catch up with the new position.
		PlayerLoop.Step();
		Assert.Equal("晚安。", subTitle.text);

		// When the clip ends the item returns to NONE, the slider goes back to 0, the subtitle
		// hides and the audio stops.
		Assert.True(PlayerLoop.RunUntil(() => item.itemState == ItemState.NONE, 2f));
		Assert.Equal(0, item.itemPlay.slider.value);
		Assert.False(subTitle.gameObject.activeSelf);
		Assert.False(AudioController.IsPlaying("BOY1_BOOK_0"));
		Game.NoExceptions();
	}

	[Fact]
	public void VideoAdGivesAPreviewOfAnItemNotBought()
	{
		ItemData item = OpenBookItem(2);
		Voice scene = (Voice)BCSceneManager.Instance.CurrentScene();
		// Yes on the watch-video popup plays the unbought item as a preview; afterwards it returns
		// to NONE and book 2 is not added to listBook.
		item.OnClickBtPreview();
		scene.popupManager.popupIsWatchVideoObj.GetComponent<PopupIsWatchVideo>().OnClickBtYes();
		Assert.True(PlayerLoop.RunUntil(() => item.itemState == ItemState.PLAY, 2f));
		Assert.True(item.itemPlay.gameObject.activeSelf);
		Assert.True(AudioController.IsPlaying("BOY1_BOOK_2"));

		Assert.True(PlayerLoop.RunUntil(() => item.itemState == ItemState.NONE, 2f));
		Assert.True(item.itemNone.gameObject.activeSelf);
		Assert.DoesNotContain(2, Game.Save.characterdata[CharacterList.BOY1].listBook);
		Game.NoExceptions();
	}

	[Fact]
	public void DownButtonPlaysAResourceVoiceAndTogglesBack()
	{
		Main main = Game.BootToMain();
		// The button is added under Main's downBt child with who set to BOY1; one Step runs a
		// frame before the click.
		DownBtLayout bt = Scenes.Add<DownBtLayout>(Scenes.Child(main, "downBt"));
		bt.who = CharacterList.BOY1;
		PlayerLoop.Step();
		bt.OnClickButton();
		Assert.True(bt.pauseObj.activeSelf);
		// Exactly one VOICE clip plays, with an ID starting BOY1_RESOURCE_; the pause object shows
		// while it plays and hides within 3 seconds when it ends.
		Assert.Single(AudioController.GetPlayingAudioObjectsInCategory("VOICE"), o => o.audioID.StartsWith("BOY1_RESOURCE_"));
		Assert.True(PlayerLoop.RunUntil(() => !bt.pauseObj.activeSelf, 3f));
		Assert.Empty(AudioController.GetPlayingAudioObjectsInCategory("VOICE"));
		Game.NoExceptions();
	}
}
