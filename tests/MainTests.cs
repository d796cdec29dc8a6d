/*
 * Drives the Main scene the way a player does, through the Game helpers. Each test boots a fresh
 * or reused save folder and advances the simulated player loop by fixed seconds between taps, so
 * every assertion reads state only after the scene has reacted. Tests that reuse one folder boot
 * again to check what survives a restart, such as attendance and the review reward being paid only
 * once. Registered and ThroughPrologue build shared starting states. Toast reads the newest popup
 * label, which tests compare with localized format strings filled with the expected amounts.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The Main scene: attendance, name and card, character select, review reward, resource download.</summary>
public class MainTests
{
	/// <summary>
	/// Takes the last UILabel under the popup parent as the newest message. Returns null when there
	/// is none, so an equality assertion fails instead of throwing.
	/// </summary>
	static string Toast()
	{
		UILabel[] labels = Game.Popups.parentPopupObj.GetComponentsInChildren<UILabel>();
		return labels.Length > 0 ? labels[labels.Length - 1].text : null;
	}

	/// <summary>A new player on Main with a registered name, the start-up popups closed.</summary>
	static Main Registered(string folder = null)
	{
		Main main = Game.BootToMain(folder);
		Game.CloseCoinOffer();
		// Waits up to 5 seconds for Main's review popup and closes it with no response, leaving
		// the name form underneath free to use.
		PlayerLoop.RunUntil(() => main.popupReviewObj.activeSelf, 5f);
		main.popupReviewObj.GetComponent<BCLayer>().EndLayer();
		// Both name fields are filled; the name test shows that a missing or unaccepted second
		// name only raises a toast and stores no name.
		Select_Phone_Name join = main.GetComponentInChildren<Select_Phone_Name>();
		join.Input_FirstName.value = "Kim";
		join.Input_SecondName.value = "Ara";
		join.OnClickBtJoin();
		PlayerLoop.Run(1f);
		return main;
	}

	static void Pick(Main main, CharacterList who)
	{
		// Array.Find returns null when no icon has this character, and the OnClickIcon call then
		// throws.
		Array.Find(main.GetComponentsInChildren<IconSelect>(), icon => icon.who == who).OnClickIcon();
		PlayerLoop.Run(1f);
	}

	[Fact]
	public void AttendanceOpensOnTheFirstVisitOfADayAndPays300Once()
	{
		// The first boot only creates the save. Moving attendTime back one day makes the next boot
		// on the same folder count as the first visit of a new day.
		string folder = Game.NewSaveFolder();
		Game.Boot(folder);
		Game.Save.attendTime = Singleton<TimeManager>.Instance.Now.AddDays(-1);
		Main main = Game.BootToMain(folder);
		Game.CloseCoinOffer();
		Assert.True(PlayerLoop.RunUntil(() => main.popupAttendObj.activeSelf, 5f));
		main.popupAttendObj.GetComponent<PopupAttendManager>().OnClickBtOk();
		PlayerLoop.Run(0.5f);
		Assert.Equal(300, Game.Save.money);
		// The toast is text91 formatted with the 300 paid.
		Assert.Equal(string.Format(Localization.Get("text91"), 300), Toast());
		// Boot sets this flag to false, so true here shows Main's start-up ran on this boot.
		Assert.True(Main.mMainStartFlag);

		// This boot leaves attendTime alone, so attendance must stay closed and no second 300 may
		// be paid.
		main = Game.BootToMain(folder);
		PlayerLoop.Run(5f);
		Assert.False(main.popupAttendObj.activeSelf);
		Assert.Equal(300, Game.Save.money);
		Game.NoExceptions();
	}

	[Fact]
	public void NameIsRegisteredRenamedAndShownOnTheCard()
	{
		Main main = Game.BootToMain();
		Select_Phone phone = main.selectPhone;
		// A save with no name opens the phone on the NAME view.
		Assert.Equal(SelectType.NAME, phone.selectType);
		Select_Phone_Name join = main.GetComponentInChildren<Select_Phone_Name>();
		join.Input_FirstName.value = "Kim";
		// With only a first name, joining shows text99.
		join.OnClickBtJoin();
		Assert.Equal(Localization.Get("text99"), Toast());
		join.Input_SecondName.value = "Abcdefghi";
		join.OnClickBtJoin();
		Assert.Equal(Localization.Get("text100"), Toast());
		Assert.Null(Game.Save.GetUserName());
		join.Input_SecondName.value = "Ara";
		join.OnClickBtJoin();
		// An accepted name moves the phone to the SELECT view.
		Assert.True(phone.SelectObjs[(int)SelectType.SELECT].activeSelf);

		// Switches to the LOGIN view, where the name and card buttons are.
		phone.ChangeView(SelectType.LOGIN);
		phone.OnClickBtName();
		PopupChangeName rename = Game.Popups.popupChangeNameObj.GetComponent<PopupChangeName>();
		rename.Input_FirstName.value = "Lee";
		rename.Input_SecondName.value = "Mina";
		rename.OnClickBtOk();
		PlayerLoop.Run(1f);
		Assert.False(rename.gameObject.activeSelf);
		Assert.Equal(Game.Save.GetUserName().GetFullName(), phone.labelName.text);
		Assert.Equal("Lee", Game.Save.GetUserName().firstName);

		phone.OnClickBtCard();
		PopupCard card = Game.Popups.popupCardObj.GetComponent<PopupCard>();
		// The card shows the saved name's code string as its number.
		Assert.Equal(Game.Save.GetUserName().GetCodeString(), card.LabelNumber.text);
		card.OnClickBtGuide();
		Assert.True(Game.Popups.popupCardGuidObj.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void ANewCharacterIsPickedAndItsStoryStarts()
	{
		Main main = Registered();
		Pick(main, CharacterList.BOY1);
		PopupSelect select = main.selectPhone.popupManager.popupSelect.GetComponent<PopupSelect>();
		Assert.Equal(CharacterList.BOY1, select.who);
		select.OnClickBtVoice();
		// The voice button plays the character's introduction audio item.
		Assert.True(AudioController.IsPlaying("BOY1_INTRODUCE"));
		Game.NoExceptions();

		// Choosing a character on a fresh save enters Story and stores it as the current
		// character.
		select.OnClickSelect();
		PlayerLoop.Run(1f);
		Assert.Equal("Story", BCSceneManager.Instance.CurrentScene().name);
		Assert.Equal(CharacterList.BOY1, Game.Save.who);
	}

	[Fact]
	public void SelectGoesWhereTheSavedDayLeadsAndAsksBeforeSwitching()
	{
		string folder = Game.NewSaveFolder();
		Registered(folder);
		// Edits BOY2's data in memory after registering: it is marked introduced and its scene
		// data is advanced by these ChangeSceneData calls. The only check made is that selecting
		// it leads to RoomDate.
		CharacterType boy2 = Game.Save.characterdata[CharacterList.BOY2];
		boy2.isIntroduce = true;
		boy2.ChangeSceneData(true);
		boy2.ChangeSceneData(true);
		boy2.ChangeSceneData(true);
		boy2.ChangeSceneData(false, false, true);
		Game.Save.who = CharacterList.BOY1;

		Main main = Game.BootToMain(folder);
		PlayerLoop.Run(3f);
		main.selectPhone.OnClickBtLogin();
		// One frame after pressing login lets the icons come up before one is clicked.
		PlayerLoop.Step();
		main.GetComponentInChildren<IconSelect_Boy5>().OnClickIcon();
		// An icon that cannot be chosen yet gives only text106, filled with that character's name.
		Assert.Equal(string.Format(Localization.Get("text106"), Singleton<Strings>.Instance.BoyNames[5]), Toast());

		Pick(main, CharacterList.BOY2);
		main.selectPhone.popupManager.popupSelect.GetComponent<PopupSelect>().OnClickSelect();
		PlayerLoop.Run(1f);
		Assert.True(Game.Popups.popupWarnObj.activeSelf);
		Assert.Equal("Main", BCSceneManager.Instance.CurrentScene().name);
		Game.Popups.popupWarnObj.GetComponent<PopupWarn>().OnClickBtYes();
		PlayerLoop.Run(2f);
		Assert.Equal("RoomDate", BCSceneManager.Instance.CurrentScene().name);
		Assert.Equal(CharacterList.BOY2, Game.Save.who);
	}

	[Fact]
	public void TheReviewPays500Once()
	{
		string folder = Game.NewSaveFolder();
		Main main = Game.BootToMain(folder);
		Game.CloseCoinOffer();
		Assert.True(PlayerLoop.RunUntil(() => main.popupReviewObj.activeSelf, 5f));
		// OK opens the review link, sets isReview and pays the reward.
		main.popupReviewObj.GetComponent<PopupReviewManager>().OnClickOk();
		PlayerLoop.Run(3f);
		Assert.Equal(Singleton<Strings>.Instance.REVIEW_LINK, Application.lastOpenedUrl);
		Assert.True(Game.Save.isReview);
		Assert.Equal(BaseSingleton.reviewReward, Game.Save.money);
		Assert.Equal(string.Format(Localization.Get("text278"), string.Format(Localization.Get("text276"), 500)), Toast());

		// isReview is cleared by hand so the popup is offered again. A second OK must leave money
		// unchanged, so the payment is recorded apart from isReview.
		Game.Save.isReview = false;
		main = Game.BootToMain(folder);
		Game.CloseCoinOffer();
		Assert.True(PlayerLoop.RunUntil(() => main.popupReviewObj.activeSelf, 5f));
		main.popupReviewObj.GetComponent<PopupReviewManager>().OnClickOk();
		PlayerLoop.Run(3f);
		Assert.Equal(BaseSingleton.reviewReward, Game.Save.money);
		Game.NoExceptions();
	}

	/// <summary>A save with the prologue unwatched enters Main; the coin offer is closed once the prologue
	/// shows, so what Main queued behind it waits on Main through the prologue.</summary>
	static Main ThroughPrologue(string folder, bool acceptReview)
	{
		// Unlike BootToMain, waits for Story to appear before closing the coin offer. Whatever
		// Main queued behind the offer is therefore still pending when the prologue ends.
		Base baseScript = Game.Boot(folder);
		PlayerLoop.Run(3f);
		baseScript.OnClickIllust();
		PlayerLoop.RunUntil(() => BCSceneManager.Instance.CurrentScene() is Story, 10f);
		Game.CloseCoinOffer();
		Game.PassPrologue(acceptReview);
		return (Main)BCSceneManager.Instance.CurrentScene();
	}

	[Fact]
	public void AttendanceQueuedBeforeThePrologueOpensAtOnceBackOnMain()
	{
		string folder = Game.NewSaveFolder();
		Game.Boot(folder);
		Game.Save.attendTime = Singleton<TimeManager>.Instance.Now.AddDays(-1);
		Main main = ThroughPrologue(folder, false);
		// Attendance is already open right after returning from the prologue; no wait is needed.
		Assert.True(main.popupAttendObj.activeSelf);
		main.popupAttendObj.GetComponent<PopupAttendManager>().OnClickBtOk();
		PlayerLoop.Run(0.5f);
		Assert.Equal(300, Game.Save.money);
		// Confirming attendance brings up the review popup that was queued behind it.
		Assert.True(main.popupReviewObj.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void AReviewGivenOnTheProloguesChoiceIsNotAskedAgainOnMain()
	{
		// acceptReview answers YES on Choice's review popup, which sets isReview.
		Main main = ThroughPrologue(Game.NewSaveFolder(), true);
		Assert.True(Game.Save.isReview);
		Application.lastOpenedUrl = null;
		PlayerLoop.Run(1f);
		// Opening and closing settings gives Main another chance to show popups; the review must
		// not reappear or pay again.
		main.OnClickBtSetting();
		main.popupManager.PopupSettingObj.GetComponent<BCLayer>().EndLayer();
		PlayerLoop.Run(3f);
		Assert.False(main.popupReviewObj.activeSelf);
		Assert.Null(Application.lastOpenedUrl);
		Assert.Equal(BaseSingleton.reviewReward, Game.Save.money);
		Game.NoExceptions();
	}

	[Fact]
	public void TheBundlesDownloadOnceShowingProgressAndAFailedDownloadClosesAndRetries()
	{
		string folder = Game.NewSaveFolder();
		Base baseScript = Game.Boot(folder);
		// Points bundle downloads at an unreachable host after Base has started.
		Singleton<Strings>.Instance.URL_ASSETBUNDLE = "http://cdn.unreachable.invalid/";
		baseScript.OnClickIllust();
		PlayerLoop.Run(1f);
		Main main = (Main)BCSceneManager.Instance.CurrentScene();
		// The first visit, which goes into the prologue, shows no download popup and the bundle
		// version stays 0.
		Assert.False(main.popupResourceDownloadObj.activeSelf);
		Assert.Equal(0, Game.Save.resourceDownlodeVersion);
		Game.PassPrologue();

		// The next visit shows the download in progress: the slider is partway and the count label
		// reads 1 to 7 of 8 inside its markup.
		main = Game.BootToMain(folder);
		PopupResourceDownload download = main.popupResourceDownloadObj.GetComponent<PopupResourceDownload>();
		Assert.True(download.gameObject.activeSelf);
		Assert.InRange(download.slider.value, 0.01f, 0.99f);
		Assert.Matches(@"\][1-7]\[-\]\[394F8EFF\] / 8\)", download.labelNumber.text);
		PlayerLoop.Run(2f);
		// Two seconds later the popup is closed and the saved version matches the latest one.
		Assert.False(main.popupResourceDownloadObj.activeSelf);
		Assert.Equal(Game.Save.resourceDownloadVersion_Last, Game.Save.resourceDownlodeVersion);

		// A further restart keeps that version, and an image from the bundles can be loaded.
		main = Game.BootToMain(folder);
		PlayerLoop.Run(2f);
		Assert.Equal(Game.Save.resourceDownloadVersion_Last, Game.Save.resourceDownlodeVersion);
		Assert.NotNull(Singleton<BaseSingleton>.Instance.GetImageFromBundle("p08_bg"));
		Game.NoExceptions();
	}
}
