/*
 * Shows the buy controls for one premium package until SaveData reports it bought, then shows the
 * blocked button instead. It rechecks on enable and whenever the premium-state or look-change
 * purchase events fire while enabled. Clicking buy sends the package's purchase key to the payment
 * manager.
 */
using UnityEngine;

public class PremiumButtonManager : MonoBehaviour
{
	public PremiumType premiumType;
	public GameObject prePriceObj;
	public GameObject btBuyObj;
	public GameObject btBlockObj;

	public UI2DSprite image;

	/// <summary>
	/// Indexed by the PremiumType value, so its order must follow that enum.
	/// </summary>
	private string[] imageName = {"bg_package1", "bg_package2", "bg_package3"};

	void Start()
	{
		image.sprite2D = Singleton<BaseSingleton>.Instance.GetImageFromBundle(Singleton<BaseSingleton>.Instance.GetImageNameForLanguage(imageName[(int)premiumType]));
	}

	void OnEnable()
	{
		SetButtonState();
		Base.ChangePremiumState += SetButtonState;
		LookChangeItem.Event_BuyLookChangeItem += SetButtonState;
	}

	void OnDisable()
	{
		Base.ChangePremiumState -= SetButtonState;
		LookChangeItem.Event_BuyLookChangeItem -= SetButtonState;
	}

	void SetButtonState()
	{
		bool isBuyPremium = Singleton<SaveData>.Instance.IsBuyPremium(premiumType);

		prePriceObj.SetActive(!isBuyPremium);
		btBuyObj.SetActive(!isBuyPremium);
		btBlockObj.SetActive(isBuyPremium);
	}

	public void OnClickBtBuy()
	{
		string key = string.Empty;
		// Any other type leaves the key empty.
		switch(premiumType)
		{
		case PremiumType.BIGCOIN:
			key = "sp_g_package1_11000";
			break;
		case PremiumType.SMALLCOIN:
			key = "sp_g_package2_4400";
			break;
		case PremiumType.PAJAMA:
			key = "sp_g_package3_5500";
			break;
		}
		Debug.LogError("구매 키 눌림 : "+key);
		Singleton<PaymentWallManager>.Instance.InappPurchase(key);
	}
}
