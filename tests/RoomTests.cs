/*
 * Covers the night, date, party, ending-select and choice scenes that a character's day leads to.
 * Open boots a fresh save, swaps the Story builder for a bare scene, sets money and makes BOY1
 * current, advances it to the requested day and replaces into the scene. The static boy holds
 * BOY1's data from the latest Open, and Sent reads the data handed to Story, so the tests check
 * story type, day and ending without playing the story.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoomTests
{
	/// <summary>
	/// Reassigned by every Open, so tests that open twice read the second boot's data. It is shared
	/// between tests, and test parallelization is turned off for the assembly.
	/// </summary>
	static CharacterType boy;

	/// <summary>Boots with BOY1 introduced and on the given day, then opens the scene; Story is a bare
	/// scene here, so the scene change and its data can be read.</summary>
	static T Open<T>(string scene, int day, long money = 1000) where T : BCScene
	{
		Game.Boot();
		// The bare Story scene stops the story from running, so Current and Sent can be read after
		// the change.
		SceneBuilders.Register("Story", () => { BCScene s = Scenes.Root<BCScene>("Story"); s.gameObject.SetActive(true); return s.gameObject; });
		Game.Save.money = money;
		Game.Save.who = CharacterList.BOY1;
		boy = Game.Save.characterdata[CharacterList.BOY1];
		boy.isIntroduce = true;
		while (boy.GetSceneData().day < day) boy.ChangeSceneData(true);
		Go(scene);
		return (T)BCSceneManager.Instance.CurrentScene();
	}

	static void Go(string scene)
	{
		// Replaces the current scene with the named one, then runs two seconds so it finishes
		// starting.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, scene, null);
		PlayerLoop.Run(2f);
	}

	static string Current => BCSceneManager.Instance.CurrentScene().name;

	/// <summary>
	/// Only valid when the current scene received StorySendDataType data under this key, which in
	/// these tests means Story.
	/// </summary>
	static StorySendDataType Sent => (StorySendDataType)BCSceneManager.Instance.CurrentScene().data[Singleton<Strings>.Instance.key_storySendDataType];

	/// <summary>
	/// Returns null when no item has the index; callers then throw on the click.
	/// </summary>
	static LookChangeItem Item(RoomNight night, int index)
	{
		foreach (LookChangeItem item in night.lookChangeItemManager.parentOfItems.GetComponentsInChildren<LookChangeItem>())
			if (item.index == index) return item;
		return null;
	}

	/// <summary>
	/// Taps the item, then answers Yes on its purchase confirmation, running half a second after
	/// each step.
	/// </summary>
	static void Buy(RoomNight night, int index)
	{
		Item(night, index).OnClick();
		PlayerLoop.Run(0.5f);
		night.popupManager.popupIsBuyLookChangeItem.GetComponent<PopupIsBuyLookChangeItem>().OnClickBtYes();
		PlayerLoop.Run(0.5f);
	}

	[Fact]
	public void RoomNightListsSetsAndBuysOnlyWithEnoughMoney()
	{
		RoomNight night = Open<RoomNight>("RoomNight", 2, 250);
		int raised = 0;
		System.Action count = () => raised++;
		LookChangeItem.Event_BuyLookChangeItem += count;
		long membership = Game.Save.membershipPoint;

		// The items appear in child order with indices 1, 2 and 3.
		Assert.Equal(new[] { 1, 2, 3 }, System.Array.ConvertAll(night.lookChangeItemManager.parentOfItems.GetComponentsInChildren<LookChangeItem>(), i => i.index));
		Assert.Contains("%", night.insomniaMessageManager.labelInsomniaMessage.text);

		// Item 3 costs more than 250: nothing is bought, money is unchanged and the leak popup
		// opens.
		Buy(night, 3);
		Assert.Equal(250, Game.Save.money);
		Assert.False(boy.IsBuyItemData(3));
		Assert.True(Game.Popups.popupLeakMoneyObj.activeSelf);

		// Item 1 takes 250 down to 50, so it costs 200. It is worn at once, adds 5 membership
		// points and raises the static event once.
		Buy(night, 1);
		// The handler is removed because the event is static and would otherwise count purchases
		// in later tests.
		LookChangeItem.Event_BuyLookChangeItem -= count;
		Assert.Equal(50, Game.Save.money);
		Assert.True(boy.IsBuyItemData(1));
		Assert.Equal(1, boy.wearItemData);
		Assert.Equal(membership + 5, Game.Save.membershipPoint);
		Assert.Equal(1, raised);
		Assert.False(Item(night, 1).priceObj.activeSelf);
		Assert.True(Item(night, 1).wearObj.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void WearingABoughtSetTogglesTheWornItemWithoutPayingAgain()
	{
		RoomNight night = Open<RoomNight>("RoomNight", 2);
		Buy(night, 1);
		Buy(night, 2);
		long money = Game.Save.money, membership = Game.Save.membershipPoint;
		// The item bought last is the one worn.
		Assert.Equal(2, boy.wearItemData);

		// Tapping an owned item wears it and moves the worn mark. Tapping the worn item again sets
		// wearItemData to 0. Neither tap charges money or adds membership.
		Item(night, 1).OnClick();
		Assert.Equal(1, boy.wearItemData);
		Assert.True(Item(night, 1).wearObj.activeSelf);
		Assert.False(Item(night, 2).wearObj.activeSelf);
		Item(night, 1).OnClick();
		Assert.Equal(0, boy.wearItemData);
		Assert.False(Item(night, 1).wearObj.activeSelf);
		Assert.Equal(money, Game.Save.money);
		Assert.Equal(membership, Game.Save.membershipPoint);
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(2, "Story")]
	[InlineData(4, "RoomDate")]
	[InlineData(6, "RoomParty")]
	[InlineData(15, "SelEnding")]
	public void SleepingGoesWhereTheDayLeads(int day, string scene)
	{
		// Each day leads sleep to a different scene. Only Story sets isDoEnterStory, and Story
		// gets a COMMON story for the same day.
		RoomNight night = Open<RoomNight>("RoomNight", day);
		night.OnClickBtSleep();
		PlayerLoop.Run(2f);
		Assert.Equal(scene, Current);
		Assert.True(boy.GetSceneData().isDoSleep);
		Assert.Equal(scene == "Story", boy.GetSceneData().isDoEnterStory);
		if (scene == "Story")
		{
			Assert.Equal(StoryType.COMMON, Sent.storyType);
			Assert.Equal(day, Sent.day);
		}
		Game.NoExceptions();
	}

	[Fact]
	public void RoomDateSpecialDateWearsOutfit3AndSkipGoesToChoice()
	{
		RoomDate date = Open<RoomDate>("RoomDate", 13);
		// After these two item changes, the special date's Yes leaves item 3 worn.
		boy.ChangeItemData(3);
		boy.ChangeItemData(3);
		Assert.True(date.MessageArrivalObj.activeSelf);
		date.OnClickBtArrivalOk();
		date.OnClickMessageBtYes();
		PlayerLoop.Run(1f);
		Assert.Equal(3, boy.wearItemData);
		// Exactly one popup is left under the popup parent.
		Assert.Equal(1, Game.Popups.parentPopupObj.childCount);
		Assert.Equal("Story", Current);
		Assert.Equal(StoryType.SPECIALDATE, Sent.storyType);

		// A second Open on day 4. No, then Yes on the warning, skips to Choice and advances the
		// day to 5.
		date = Open<RoomDate>("RoomDate", 4);
		date.OnClickMessageBtNo();
		PlayerLoop.Run(0.5f);
		Game.Popups.popupWarnObj.GetComponent<PopupWarn>().OnClickBtYes();
		PlayerLoop.Run(2f);
		Assert.Equal("Choice", Current);
		Assert.Equal(5, boy.GetSceneData().day);
		Game.NoExceptions();
	}

	[Fact]
	public void RoomPartySellsThePajamaWithMoneyCheckedThenCoverAndStory()
	{
		// With 100, the pajama offer's Yes buys nothing and opens the leak popup. With 1000 the
		// second Yes leaves 800, so the pajama costs 200.
		RoomParty party = Open<RoomParty>("RoomParty", 6, 100);
		PlayerLoop.Run(1f);
		party.OnClickBtJoin();
		PlayerLoop.Run(2f);
		PopupRoomPartyIsBuyItem offer = party.popupManager.popupRoomPartyIsBuyItemObj.GetComponent<PopupRoomPartyIsBuyItem>();
		offer.OnClickBtYes();
		PlayerLoop.Run(0.5f);
		Assert.False(boy.IsBuyItemData(1));
		Game.Save.money = 1000;
		Game.Popups.popupLeakMoneyObj.GetComponent<PopupLeakMoney>().EndLayer();
		PlayerLoop.Run(0.5f);
		offer.OnClickBtYes();
		PlayerLoop.Run(0.5f);
		Assert.Equal(800, Game.Save.money);
		// Declining the follow-up popup lets the cover and then PARTY1's story run, with the
		// pajama worn.
		Game.Popups.popupBuyLookChangeItem.GetComponent<PopupIsBuyLookChangeItem>().OnClickBtNo();
		PlayerLoop.Run(1f);
		Assert.True(party.coverObj.activeSelf);
		PlayerLoop.Run(4f);
		Assert.Equal("Story", Current);
		Assert.Equal(StoryType.PARTY1, Sent.storyType);
		Assert.Equal(1, boy.wearItemData);

		// On day 11 there is no offer; joining goes straight to the cover and PARTY2.
		party = Open<RoomParty>("RoomParty", 11);
		PlayerLoop.Run(1f);
		party.OnClickBtJoin();
		PlayerLoop.Run(3f);
		Assert.False(party.popupManager.popupRoomPartyIsBuyItemObj.activeSelf);
		Assert.True(party.coverObj.activeSelf);
		PlayerLoop.Run(4f);
		Assert.Equal(StoryType.PARTY2, Sent.storyType);
		Game.NoExceptions();
	}

	[Fact]
	public void SelEndingEnablesTheAllowedEndingsAndStartsThePick()
	{
		Open<SelEnding>("SelEnding", 15);
		// sadPoint is changed after the first open, so the scene is entered again to read it.
		boy.sadPoint = 15;
		Go("SelEnding");
		SelEnding sel = (SelEnding)BCSceneManager.Instance.CurrentScene();
		List<EndingType> allowed = Singleton<BaseSingleton>.Instance.IsWhitchEnding(CharacterList.BOY1);
		// Three buttons are shown, each enabled only when its ending is in the allowed list.
		Assert.Equal(3, sel.btEndingLayouts.Length);
		foreach (BtEndingLayout layout in sel.btEndingLayouts)
			Assert.Equal(allowed.Contains(layout.endingType), layout.button.isEnabled);
		Assert.False(sel.btEndingLayouts[1].button.isEnabled);

		// Tapping a disabled button stays on SelEnding. The first button starts Story with the SAD
		// ending on day 15.
		sel.btEndingLayouts[1].button.SendMessage("OnClick");
		PlayerLoop.Run(1f);
		Assert.Equal("SelEnding", Current);
		sel.btEndingLayouts[0].button.SendMessage("OnClick");
		PlayerLoop.Run(1f);
		Assert.Equal("Story", Current);
		Assert.Equal(EndingType.SAD, Sent.endingType);
		Assert.Equal(15, Sent.day);
		Game.NoExceptions();
	}

	[Fact]
	public void ChoiceRewardsTheReviewAndGoesOnToTheNightOrTheSelect()
	{
		int raised = 0;
		System.Action count = () => raised++;
		// Subscribing before Open lets the event from this Choice scene be counted, and it must
		// fire once.
		ChoiceScene.GetRewardReview += count;
		ChoiceScene choice = Open<ChoiceScene>("Choice", 3);
		choice.popupReviewObj.GetComponent<PopupReviewManager>().OnClickOk();
		PlayerLoop.Run(0.5f);
		ChoiceScene.GetRewardReview -= count;
		Assert.Equal(1, raised);
		Assert.True(Game.Save.isReview);
		Assert.Equal(Singleton<Strings>.Instance.REVIEW_LINK, Application.lastOpenedUrl);

		choice.OnClickBtNext();
		PlayerLoop.Run(2f);
		// Next goes to RoomNight while a character is current.
		Assert.Equal("RoomNight", Current);

		// With ME as current, Next goes back to Main.
		Game.Save.who = CharacterList.ME;
		Go("Choice");
		((ChoiceScene)BCSceneManager.Instance.CurrentScene()).OnClickBtNext();
		PlayerLoop.Run(2f);
		Assert.Equal("Main", Current);
		Game.NoExceptions();
	}
}
