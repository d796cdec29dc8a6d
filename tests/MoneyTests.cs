/*
 * Checks money sources against a simulated platform. AndroidJavaObject.calls records what the game
 * sends to the Java side, BillingServer and CouponServer hold purchases and rewards the test
 * records, and PaymentSucceeds delivers the success report the payment view sends. Each test reads
 * money from the save and the state of buttons and popups after running the loop.
 */
using System;
using UnityEngine;
using Xunit;

public class MoneyTests
{
	static PopupCharge OpenShop(Main main)
	{
		// Presses Main's charge button and steps one frame before reading the charge popup.
		main.OnClickBtCharge();
		PlayerLoop.Step();
		return Game.Popups.popupChargeObj.GetComponent<PopupCharge>();
	}

	// The payment view reports success by name, as the Java side does.
	static void PaymentSucceeds(float seconds)
	{
		// Calls InappPurchaseResult by name with "1", then runs the loop so the game can check the
		// recorded purchase and credit it.
		Singleton<PaymentWallManager>.Instance.gameObject.SendMessage("InappPurchaseResult", "1");
		PlayerLoop.Run(seconds);
	}

	[Fact]
	public void SilverPurchaseRecordedByTheTestIsCreditedOnce()
	{
		PopupCharge shop = OpenShop(Game.BootToMain());
		// Clearing the recorded calls lets Assert.Single see only the buy click's call, which
		// carries the product id as its external id.
		AndroidJavaObject.calls.Clear();
		shop.chargeInAppLayouts[0].BtBuy.SendMessage("OnClick");
		Assert.Contains("ag_external_id=sp_g_silver_3300", Assert.Single(AndroidJavaObject.calls));

		// Records the purchase under the current user id so the next success report finds it paid.
		BillingServer.RecordPurchase(CouponID.Instance.UserID, "sp_g_silver_3300");
		PaymentSucceeds(3f);
		Assert.Equal(30000, Game.Save.money);

		// Confirmed: the next report finds nothing paid.
		PaymentSucceeds(15f);
		Assert.Equal(30000, Game.Save.money);
		Game.NoExceptions();
	}

	[Fact]
	public void PackagePurchaseSetsItsFlagAndHidesItsButton()
	{
		// The coin offer is left open on purpose so its buy button can be used.
		Game.BootToMain();
		// The coin offer opens by itself on the first visit.
		Assert.True(Game.Popups.popupPremiumCoinObj.activeSelf);
		PremiumButtonManager button = Game.Popups.popupPremiumCoinObj.GetComponentInChildren<PremiumButtonManager>();
		AndroidJavaObject.calls.Clear();
		button.OnClickBtBuy();
		Assert.Contains("sp_g_package1_11000", Assert.Single(AndroidJavaObject.calls));

		// After the package is paid, its flag is set, its buy button is swapped for the blocked
		// one and money reaches 150000.
		BillingServer.RecordPurchase(CouponID.Instance.UserID, "sp_g_package1_11000");
		PaymentSucceeds(3f);
		Assert.True(Game.Save.IsBuyPremium(PremiumType.BIGCOIN));
		Assert.False(button.btBuyObj.activeSelf);
		Assert.True(button.btBlockObj.activeSelf);
		Assert.Equal(150000, Game.Save.money);
		Game.NoExceptions();
	}

	[Fact]
	public void ShopFromLeakMoneyUrlEventPays300OnceAndTheMainScreenShowsIt()
	{
		Main main = Game.BootToMain();
		// Too little money: the leak popup's YES opens the shop.
		Assert.False(Singleton<BaseSingleton>.Instance.IsEnoughMoney(1000));
		Game.Popups.popupLeakMoneyObj.GetComponent<PopupLeakMoney>().OnClickBtYes();
		PlayerLoop.Step();
		PopupCharge shop = Game.Popups.popupChargeObj.GetComponent<PopupCharge>();
		Assert.True(shop.gameObject.activeSelf);
		ChargeEventLayout row = shop.chargeEventLayouts[0];
		// Two taps before the loop runs, and another after two seconds, test that the event pays
		// only once.
		row.btJoin.SendMessage("OnClick");
		row.btJoin.SendMessage("OnClick");
		Assert.Equal("https://event.example/join", Application.lastOpenedUrl);
		PlayerLoop.Run(2f);
		row.btJoin.SendMessage("OnClick");
		PlayerLoop.Run(2f);

		Assert.Equal(300, Game.Save.money);
		Assert.False(row.btJoin.isEnabled);
		// The money label shows the total, and exactly one MoneyAni shows "+300", so only one gain
		// was animated.
		Assert.Equal("300", main.labelMoney.text);
		Assert.Equal("+300", Assert.Single(main.labelMoney.GetComponentsInChildren<MoneyAni>()).labelMoney.text);
		Game.NoExceptions();
	}

	[Fact]
	public void FiveVideosCloseTheRowUntilANewDay()
	{
		string save = Game.NewSaveFolder();
		PopupCharge shop = OpenShop(Game.BootToMain(save));
		FreeChargeLayout_Video row = shop.freeChargeLayoutVideo;
		// Six rounds of tap and confirm. Only five pay: 1500 in total means 300 per video, and the
		// sixth tap meets a closed row.
		for (int i = 0; i < 6; i++)
		{
			row.btJoin.SendMessage("OnClick");
			PlayerLoop.Step();
			shop.popupIsWatchVideoObj.GetComponent<PopupIsWatchVideo>().OnClickBtYes();
			PlayerLoop.Run(1f);
		}
		Assert.Equal(1500, Game.Save.money);
		Assert.Equal("5/5", row.labelNumber.text);
		Assert.False(row.btJoin.isEnabled);

		// "Not today" on the coin offer, then the first visit of the next day clears both.
		Game.Popups.popupPremiumCoinObj.GetComponent<PopupPremium>().OnClickBtNView();
		Game.Save.attendTime = DateTime.Now.AddDays(-1);
		shop = OpenShop(Game.BootToMain(save));
		Assert.Equal("0/5", shop.freeChargeLayoutVideo.labelNumber.text);
		Assert.True(shop.freeChargeLayoutVideo.btJoin.isEnabled);
		Assert.False(Game.Save.IsNViewToday(PopupPremiumType.COIN));
		Assert.True(Game.Popups.popupPremiumCoinObj.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void CouponRewardRecordedByTheTestIsPaidAndOpensItsPopup()
	{
		// Builds Base by hand so the user id is in PlayerPrefs before start-up. The reward is
		// recorded before the loop runs.
		PlayerLoop.Reset();
		Application.persistentDataPath = Game.NewSaveFolder();
		PlayerPrefs.SetString("BecomeUserID", "coupon-user");
		Scenes.BuildBase();
		CouponServer.RecordReward("coupon-user", 500);
		PlayerLoop.Run(1f);

		Assert.Equal("coupon-user", Game.Save.userId);
		Assert.Equal(500, Game.Save.money);
		Assert.True(Game.Popups.popupCuponRewardObj.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void CrossingAGradeAddsBuffPointsAndOpensTheLevelUpWithTheBestCharacter()
	{
		Game.BootToMain();
		// Giving BOY3 happy points makes it the character the level-up popup picks, shown by its
		// audio id and by dialogue entry 3.
		Game.Save.characterdata[CharacterList.BOY3].happyPoint = 10;
		// Nineteen points keep the grade GREEN; one more crosses to BLUE, which takes effect after
		// one step.
		Game.Save.membershipPoint += 19;
		Assert.Equal(MembershipGrade.GREEN, Game.Save.membershipGrade);
		Game.Save.membershipPoint += 1;
		PlayerLoop.Step();

		Assert.Equal(MembershipGrade.BLUE, Game.Save.membershipGrade);
		// Crossing the grade gives BOY1 2 buff points.
		Assert.Equal(2, Game.Save.characterdata[CharacterList.BOY1].buffPoint);
		PopupLevelUpMembership popup = Game.Popups.popupLevelUpMembership.GetComponent<PopupLevelUpMembership>();
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("BOY3_LEVELUP", popup.audioId);
		Assert.Equal(Singleton<GetXmlData>.Instance.listLevelupDialogue[3].message, popup.labelMessage.text);
		Assert.True(popup.btShareObj.activeSelf);
		Game.NoExceptions();
	}
}
