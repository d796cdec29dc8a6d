/*
 * Keeps the premium coin and pajama buttons in step with purchases. It refreshes on enable and
 * whenever the premium state or a look-change purchase event fires. Buttons of bought items are
 * hidden and the grid is repositioned. Both handlers are removed on disable, so a disabled object
 * is not refreshed.
 */
using UnityEngine;

public class PremiumManager : MonoBehaviour {
    public GameObject btPremiumCoinObj;
	public GameObject btPremiumPajamaObj;

	public UIGrid   grid;

	/// <summary>
	/// The coin popup opens automatically at most once per component instance, and only while at
	/// least one of the two coin premiums is unbought.
	/// </summary>
	private bool isFirst = true;

	void OnEnable()
	{
		SetBtPremium();

		Base.ChangePremiumState += SetBtPremium;
		LookChangeItem.Event_BuyLookChangeItem += SetBtPremium;
	}

	void OnDisable()
	{
		Base.ChangePremiumState -= SetBtPremium;
		LookChangeItem.Event_BuyLookChangeItem -= SetBtPremium;		
	}

	private void SetBtPremium()
	{
		// 코인 팝업.
		if( Singleton<SaveData>.Instance.IsBuyPremium(PremiumType.BIGCOIN) && 
			Singleton<SaveData>.Instance.IsBuyPremium(PremiumType.SMALLCOIN) ){
			btPremiumCoinObj.SetActive(false);
		}else if( isFirst ){
				ActivePopupPremiumCoin();
				isFirst = false;
		}

		// 파자마.
		if(Singleton<SaveData>.Instance.IsBuyPremium(PremiumType.PAJAMA )){
			btPremiumPajamaObj.SetActive(false);
		}

		grid.Reposition();
	}

	private void ActivePopupPremiumCoin()
	{
		// 오늘 그만보기가 아니라면 바로 팝업 ON.
		if( !Singleton<SaveData>.Instance.IsNViewToday( PopupPremiumType.COIN )){
			OnClickBtPremiumCoin();
		}
	}

// Button Event
	//------------------------------------------------------------------------------------------
	// 프리미엄 코인.
	public void OnClickBtPremiumCoin()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
		    Singleton<BaseSingleton>.Instance.popupManager.popupPremiumCoinObj, null, null, true, null);
	}

	//------------------------------------------------------------------------------------------
	// 파자마.
	public void OnClickPremiumPajama()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
			Singleton<BaseSingleton>.Instance.popupManager.popupPremiumPajamaObj, null, null, true, null);
	}
}
