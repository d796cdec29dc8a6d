/*
 * Runs the Story scene through xunit tests for BOY1: Boot sets up a save, Enter replaces the
 * current scene with Story for a day, and Tap and Choose press the story box and advance
 * PlayerLoop by a given number of seconds. The static story field is reassigned on every Enter,
 * and Sm, Box and Current all read through live objects, so they reflect the scene entered last.
 * Boot must run before Enter, because Boy and the money and character fields come from the
 * Game.Save that Game.Boot sets up. The tests check dialogue labels, character slots, animation
 * states, stored progress and which scene is current, and most end with Game.NoExceptions.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
	/// <summary>
	/// Set by Enter, and directly by the Main test, so it must be refreshed after each scene change
	/// before Sm or Box are used.
	/// </summary>
	static Story story;
	static StoryManager Sm => story.storyManager;
	static StoryBoxManager Box => Sm.storyboxManager;
	/// <summary>
	/// Looked up in Game.Save on every use, so after Game.Boot reloads a save it reads the new BOY1
	/// data.
	/// </summary>
	static CharacterType Boy => Game.Save.characterdata[CharacterList.BOY1];
	static string Current => BCSceneManager.Instance.CurrentScene().name;

	/// <summary>
	/// Passing a folder lets a later Game.Boot(folder) reload the same save, as the resume test
	/// does; who is set to BOY1 so the story data used is that character's.
	/// </summary>
	static void Boot(bool introduced, long money = 0, string folder = null)
	{
		Game.Boot(folder);
		Game.Save.who = CharacterList.BOY1;
		Boy.isIntroduce = introduced;
		Game.Save.money = money;
	}

	/// <summary>
	/// Day 0 passes null send data, which the prologue test uses to open the prologue; other days
	/// build BOY1 send data with the given ending. The 2 second run lets the scene load before the
	/// cast to Story.
	/// </summary>
	static void Enter(int day, EndingType ending = EndingType.NONE)
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "Story", day == 0 ? null : Singleton<BaseSingleton>.Instance.GetStorySendData(CharacterList.BOY1, day, ending));
		PlayerLoop.Run(2f);
		story = (Story)BCSceneManager.Instance.CurrentScene();
	}

	/// <summary>
	/// Returns the text now in the box, so a test can compare the next line directly with the
	/// returned value.
	/// </summary>
	static string Tap(float seconds = 1f)
	{
		Box.OnClickStoryBox();
		PlayerLoop.Run(seconds);
		return Box.labelMent.text;
	}

	/// <summary>
	/// The index is the position among the active layout's choice labels, so Choose(2) picks
	/// choiceLabels[2].
	/// </summary>
	static void Choose(int index, float seconds = 1f)
	{
		Box.OnClickChoice(index);
		PlayerLoop.Run(seconds);
	}

	[Fact]
	public void IntroduceStoryReadsToItsEndAndOpensRoomNight()
	{
		// With isIntroduce false, day 1 loads BOY1_0; the next test sets it true and gets BOY1_1.
		Boot(false);
		Enter(1);
		Assert.Equal("BOY1_0", Sm.fileName);
		Assert.Equal("1DAY", Sm.LabelDay.text);
		Assert.Equal("第一天，他出现在屏幕另一边。", Box.labelMent.text);
		Assert.Equal("AlphaEffect_FIO", Sm.alphaEffect.lastState);
		Assert.Equal("你好，今晚由我陪你。", Tap());
		Assert.Equal("昌旭", Box.labelName.text);
		Assert.True(Sm.characterPos[(int)CharacterPos.CENTER].gameObject.activeSelf);
		Assert.Equal("以后请多关照。", Tap());
		Assert.Equal("CENTER_CH_APPEAR", Sm.characterPos[(int)CharacterPos.CENTER].ani.lastState);
		Assert.Equal("嗯，请多关照。", Tap());
		Assert.Equal("我", Box.labelName.text);
		// After the player's own line every character slot is hidden.
		Assert.DoesNotContain(Sm.characterPos, c => c.gameObject.activeSelf);
		Tap();
		Assert.Equal("RoomNight", Current);
		// Ending the introduce file marks BOY1_0 met, sets isIntroduce and sets isDoSelect.
		Assert.True(Boy.IsMetDay("BOY1_0") && Boy.isIntroduce && Boy.GetSceneData().isDoSelect);
		Game.NoExceptions();
	}

	[Fact]
	public void ThreeWayChoiceAddsItsPointShowsTheHeartAndEndsTheDay()
	{
		Boot(true);
		Enter(1);
		Assert.Equal("BOY1_1", Sm.fileName);
		Assert.Equal("说给我听听吧。", Tap());
		// Index 1 is the three-way layout and index 0 the two-way Choice1Layout, as the casts in
		// later tests show.
		ChoiceLayout three = Box.choiceLayouts[1];
		Assert.True(three.gameObject.activeSelf && !Box.choiceLayouts[0].gameObject.activeSelf);
		Assert.Equal("不想说", three.choiceLabels[2].text);
		Assert.Equal("CENTER_CH_MOVE", Sm.characterPos[(int)CharacterPos.CENTER].ani.lastState);
		// Tapping while a choice is open leaves the text unchanged; the story waits for Choose.
		Assert.Equal("说给我听听吧。", Tap());
		// Only 0.2 seconds, so the heart PointManager is still there to inspect; 2 more seconds
		// remove it and enable the box button again.
		Choose(2, 0.2f);
		Assert.Equal(2, Boy.sadPoint);
		Assert.Equal(0, Boy.happyPoint);
		PointManager heart = Box.pointParentObj.GetComponentInChildren<PointManager>();
		Assert.Equal("p10_2_heart_sad", heart.image.spriteName);
		Assert.Equal("+2", heart.labelValue.text);
		Assert.False(three.gameObject.activeSelf);
		Assert.Equal("喝杯热茶，早点睡。", Box.labelMent.text);
		Assert.Equal("item_tea", Sm.itemcutObj.GetComponent<CutManager>().currentImageName);
		Assert.False(Box.btStoryBox.isEnabled);
		PlayerLoop.Run(2f);
		Assert.True(Box.btStoryBox.isEnabled);
		Assert.Null(Box.pointParentObj.GetComponentInChildren<PointManager>());
		// Choosing saves the position as index 3 of BOY1_1, day 1.
		StoreDialogueDataType saved = Boy.GetCurrentStoredStory();
		// The line's blank background keeps bg_room.
		Assert.Equal(("BOY1_1", 1, 3, "bg_room"), (saved.fileName, saved.day, saved.storyIdx, saved.bgImg));
		Assert.Equal("通话结束了。", Tap());
		Assert.False(Sm.itemcutObj.activeSelf);
		Tap();
		Assert.Equal("Choice", Current);
		Assert.True(Boy.IsMetDay("BOY1_1"));
		// Finishing the day moves the scene data's day from 1 to 2.
		Assert.Equal(2, Boy.GetSceneData().day);
		Game.NoExceptions();
	}

	[Fact]
	public void GiftChoicePaysItsPriceAndContinuesIntoTheYesFile()
	{
		// Money 5 is below the price 10, so the first Choose opens the leak-money popup, keeps the
		// layout open and charges nothing; with 100 the second costs 10, leaving 90, and adds 5
		// happy points.
		Boot(true, 5);
		Enter(4);
		Tap();
		Choice1Layout two = (Choice1Layout)Box.choiceLayouts[0];
		Assert.True(two.gameObject.activeSelf && two.ChargeChoiceObj.activeSelf);
		Assert.Equal("10", two.labelPrice.text);
		Choose(0);
		Assert.True(Game.Popups.popupLeakMoneyObj.activeSelf);
		Assert.True(two.gameObject.activeSelf);
		Assert.Equal(5, Game.Save.money);
		Game.Save.money = 100;
		Choose(0);
		Assert.Equal(90, Game.Save.money);
		Assert.Equal(5, Boy.happyPoint);
		// The gift jumps into BOY1_4YES and stores that as the current story, while BOY1_4 itself
		// is marked met.
		Assert.Equal("BOY1_4YES", Sm.fileName);
		Assert.Equal("这是给我的？谢谢！", Box.labelMent.text);
		Assert.True(Boy.IsMetDay("BOY1_4"));
		Assert.Equal("BOY1_4YES", Boy.GetCurrentStoredStory().fileName);
		// The gift option, still on, shown again with another price.
		two.ActiveChargeChoice(true, 20, Boy, "BOY1_8");
		Assert.Equal("20", two.labelPrice.text);
		Game.NoExceptions();
	}

	[Fact]
	public void SavedPositionResumesInTheBranchFileAndKeepsItsReward()
	{
		// A new save folder, so the second Game.Boot(folder) reloads exactly what the first run
		// wrote.
		string folder = Game.NewSaveFolder();
		Boot(true, 100, folder);
		Enter(4);
		Tap();
		Choose(0);
		// Rebooting from the folder instead of calling Boot checks that day 4 resumes at the
		// stored line in BOY1_4YES rather than restarting BOY1_4.
		Game.Boot(folder);
		Enter(4);
		Assert.Equal("BOY1_4YES", Sm.fileName);
		Assert.Equal("我们在公园散步。", Box.labelMent.text);
		Assert.Equal("ep_datemini_1", Sm.datecutObj.GetComponent<CutManager>().currentImageName);
		Tap();
		Tap();
		Assert.Equal("Choice", Current);
		Assert.True(Boy.IsMetDay("BOY1_4YES"));
		// The date cut shown in the branch file is recorded once the day ends.
		Assert.True(Boy.IsHasCutData(CutSaveType.DATE1));
		Game.NoExceptions();
	}

	[Fact]
	public void OnAMetDaySkipStopsAtTheChoiceAndTheGiftIsHidden()
	{
		Boot(true);
		Enter(1);
		// Skip is hidden the first time a day is played; after AddListMetDay marks BOY1_1 met,
		// entering again shows it.
		Assert.False(Box.btSkipObj.activeSelf);
		Boy.AddListMetDay("BOY1_1", CharacterList.BOY1, 1, StoryType.COMMON);
		Enter(1);
		Assert.True(Box.btSkipObj.activeSelf);
		// Skip stops at the first choice and hides itself; the choice is not made for the player.
		Box.OnClickSkip();
		PlayerLoop.Run(1f);
		Assert.Equal("说给我听听吧。", Box.labelMent.text);
		Assert.False(Box.btSkipObj.activeSelf);
		Assert.True(Box.choiceLayouts[1].gameObject.activeSelf);

		// Once BOY1_4 is met the paid option is hidden, so Choose(0) costs nothing and money stays
		// 0, yet it still enters BOY1_4YES.
		Boy.AddListMetDay("BOY1_4", CharacterList.BOY1, 4, StoryType.DATE1);
		Enter(4);
		Tap();
		Choice1Layout two = (Choice1Layout)Box.choiceLayouts[0];
		Assert.True(two.gameObject.activeSelf && !two.ChargeChoiceObj.activeSelf);
		Choose(0);
		Assert.Equal(0, Game.Save.money);
		Assert.Equal("BOY1_4YES", Sm.fileName);
		Game.NoExceptions();
	}

	[Fact]
	public void ArrivalAlarmHidesTheBoxUntilDismissed()
	{
		Boot(false);
		// Day 0 opens the prologue, which fades in with AlphaEffect_FI rather than
		// AlphaEffect_FIO.
		Enter(0);
		Assert.Equal("prologue", Sm.fileName);
		Assert.Equal("AlphaEffect_FI", Sm.alphaEffect.lastState);
		Tap();
		Assert.False(Sm.storyBoxObj.activeSelf);
		Assert.True(Sm.arrivalAlarm.alarmObj.activeSelf);
		Assert.Equal("收到一条新消息", Sm.arrivalAlarm.labelDetail.text);
		// While the alarm is up, Tap still advances the text behind the hidden box; only the
		// alarm's OnClick shows the box again.
		Assert.Equal("手机亮了起来。", Tap());
		Sm.arrivalAlarm.OnClick();
		Assert.True(Sm.storyBoxObj.activeSelf && !Sm.arrivalAlarm.alarmObj.activeSelf);
		Assert.Equal("失眠陪聊服务？试试看吧。", Tap());
		Tap();
		Assert.Equal("AlphaEffect_EyeTwinkle", Sm.alphaEffect.lastState);
		Tap();
		Assert.Equal("Choice", Current);
		// Finishing the prologue goes to Choice and sets isWatchedPrologue.
		Assert.True(Game.Save.isWatchedPrologue);
		Game.NoExceptions();
	}

	[Fact]
	public void MainEntersThePrologueForANewSaveAndAgainAfterAnEnding()
	{
		string folder = Game.NewSaveFolder();
		// Game.Boot is used directly so no character or money is set; 3 seconds let the start
		// scene settle before OnClickIllust, and RunUntil waits up to 10 seconds for Story.
		Base baseScript = Game.Boot(folder);
		PlayerLoop.Run(3f);
		baseScript.OnClickIllust();
		Assert.True(PlayerLoop.RunUntil(() => BCSceneManager.Instance.CurrentScene() is Story, 10f));
		PlayerLoop.Run(2f);
		story = (Story)BCSceneManager.Instance.CurrentScene();
		Assert.Equal("深夜，我又睡不着了。", Box.labelMent.text);
		// PassPrologue leaves Main current with no Choice scene, unlike finishing the prologue by
		// taps.
		Game.PassPrologue();
		Assert.Equal("Main", Current);
		Assert.False(BCSceneManager.Instance.IsContainsScene("Choice"));

		// Booting this folder to Main stays on Main for 5 seconds, so a watched prologue is not
		// entered again.
		Game.BootToMain(folder);
		PlayerLoop.Run(5f);
		Assert.Equal("Main", Current);

		Game.Save.who = CharacterList.BOY1;
		// The ending's last line returns to Main, which then enters the prologue again.
		Enter(15, EndingType.SAD);
		Tap(0.2f);
		Tap();
		Assert.Equal("Main", Current);
		Assert.True(PlayerLoop.RunUntil(() => BCSceneManager.Instance.CurrentScene() is Story, 10f));
		PlayerLoop.Run(2f);
		story = (Story)BCSceneManager.Instance.CurrentScene();
		Assert.Equal("深夜，我又睡不着了。", Box.labelMent.text);
		Game.NoExceptions();
	}

	/// <summary>
	/// Shared by the party tests, which must Boot first: day 11's first tap disables the box button
	/// and adds a PartyEnterManager, and pressing enter moves it to BLOCK.
	/// </summary>
	static PartyEnterManager PartyEntry()
	{
		Enter(11);
		Tap();
		Assert.False(Box.btStoryBox.isEnabled);
		PartyEnterManager party = Sm.prefabParentObj.GetComponentInChildren<PartyEnterManager>();
		party.OnClickBtEnter();
		Assert.Equal(PartyEnterState.BLOCK, party.PES);
		return party;
	}

	[Fact]
	public void PartyEntryContinuesInTheYesOrNoFile()
	{
		Boot(true, 10000);
		PartyEnterManager party = PartyEntry();
		// With 10000 money Choice1 twice leads to buying item 2; declining the look-change popup
		// then continues in BOY1_11YES and removes the party prefab.
		party.partyEnterChoice.OnClickChoice1();
		party.partyEnterChoice.OnClickChoice1();
		Game.Popups.popupIsBuyPartyItem.GetComponent<PartyEnterPopup>().OnClickBtYes();
		PlayerLoop.Run(0.5f);
		Assert.True(Boy.IsBuyItemData(2));
		Assert.True(Game.Save.money < 10000);
		Game.Popups.popupBuyLookChangeItem.GetComponent<PopupIsBuyLookChangeItem>().OnClickBtNo();
		PlayerLoop.Run(3f);
		Assert.Equal("BOY1_11YES", Sm.fileName);
		Assert.Equal("你来了！一起跳舞吧。", Box.labelMent.text);
		Assert.Null(Sm.prefabParentObj.GetComponentInChildren<PartyEnterManager>());
		Assert.True(Box.btStoryBox.isEnabled);

		// A fresh Boot with no money: Choice2 then Choice1 goes to BOY1_11NO with no purchase
		// popups, and BOY1_11 is still marked met.
		Boot(true);
		party = PartyEntry();
		party.partyEnterChoice.OnClickChoice2();
		party.partyEnterChoice.OnClickChoice1();
		PlayerLoop.Run(3f);
		Assert.Equal("BOY1_11NO", Sm.fileName);
		Assert.True(Boy.IsMetDay("BOY1_11"));
		Game.NoExceptions();
	}

	[Fact]
	public void CheckClothesGoesOnWithOutfitThreeOwnedOrBought()
	{
		Boot(true);
		// Owning item 3 before day 13 skips the popup: the first tap already lands in BOY1_13YES.
		Boy.ChangeItemData(3);
		Enter(13);
		Assert.Equal("这身衣服很适合你。", Tap());
		Assert.Equal("BOY1_13YES", Sm.fileName);

		// Without the item the first tap stays in BOY1_13 and opens the special item popup; Ok
		// then Yes buys item 3 from the 10000.
		Boot(true, 10000);
		Enter(13);
		Tap();
		Assert.Equal("BOY1_13", Sm.fileName);
		PopupIsBuySpecialDateItem popup = Game.Popups.popupIsBuySpecialItemObj.GetComponent<PopupIsBuySpecialDateItem>();
		Assert.True(popup.gameObject.activeSelf);
		popup.OnClickOk();
		popup.OnClickBtYes();
		Assert.True(Boy.IsBuyItemData(3));
		Game.Popups.popupBuyLookChangeItem.GetComponent<PopupIsBuyLookChangeItem>().OnClickBtNo();
		PlayerLoop.Run(1f);
		Assert.Equal("BOY1_13YES", Sm.fileName);
		Assert.False(popup.gameObject.activeSelf);
		Game.NoExceptions();
	}

	/// <summary>
	/// Half a second after Escape gives the back key handling frames to act.
	/// </summary>
	static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(0.5f);
	}

	[Fact]
	public void OutfitBuyWithoutMoneyOpensOneLeakPopupAndTheBackKeyGoesOn()
	{
		Boot(true);
		Enter(13);
		Tap();
		PopupIsBuySpecialDateItem popup = Game.Popups.popupIsBuySpecialItemObj.GetComponent<PopupIsBuySpecialDateItem>();
		popup.OnClickOk();
		popup.OnClickBtYes();
		// With no money the purchase opens the leak popup: the first Back closes only that, the
		// second closes the item popup, and no logged line reports a coroutine that couldn't be
		// started.
		Back();
		Assert.False(Game.Popups.popupLeakMoneyObj.activeSelf);
		Back();
		Assert.False(popup.gameObject.activeSelf);
		Assert.DoesNotContain(Debug.lines, line => line.Contains("couldn't be started"));
	}

	[Fact]
	public void LevelUpOpenedByAnEndingsLastLineIsClosedByTheBackKeyOnTheScenesThatFollow()
	{
		Game.BootToMain();
		// 15 more points before the ending make the grade BLUE once Main has run, with the
		// level-up popup open over the prologue; Back must close it without Application quitting.
		Game.Save.membershipPoint += 15;
		Enter(15, EndingType.SAD);
		Tap(0.2f);
		Tap();
		// Main, then the prologue that Main enters again after an ending.
		Assert.True(PlayerLoop.RunUntil(() => BCSceneManager.Instance.CurrentScene() is Story, 10f));
		Assert.Equal(MembershipGrade.BLUE, Game.Save.membershipGrade);
		Assert.True(Game.Popups.popupLevelUpMembership.activeSelf);
		Back();
		Assert.False(Game.Popups.popupLevelUpMembership.activeSelf);
		Assert.False(Application.quitCalled);
	}

	[Fact]
	public void EndingRecordsItselfAndGoesToMain()
	{
		Boot(true);
		Enter(15, EndingType.SAD);
		// An ending shows EndingObj in place of the day label.
		Assert.True(Sm.EndingObj.activeSelf && !Sm.dayObj.activeSelf);
		Tap(0.2f);
		Assert.Equal("AlphaEffect_Black", Sm.alphaEffect.lastState);
		// A 0.2 second tap catches the black fade and the camera shake while still running.
		Assert.True(Sm.cameraShake.shake > 0);
		Tap();
		Assert.Equal("Main", Current);
		// The ending is recorded both by name and as ending save data by type.
		Assert.True(Boy.IsWatchEnding("SAD") && Boy.IsHasEndingSaveData(EndingType.SAD));
		Game.NoExceptions();
	}
}
