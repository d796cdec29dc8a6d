/*
 * Fills the charge popup's event and free-video rows from the saved state each time the popup is
 * enabled. While enabled, it re-fills them whenever Base reports a reward or a change in the video
 * count. Buttons start an in-app purchase, open an event URL, or confirm and then show a video ad,
 * and the reward is handled elsewhere after the ad.
 */
using UnityEngine;
using System;

/// <summary>
/// 충전 팝업: 인앱 상품, URL 이벤트, 무료 동영상 줄.
/// </summary>
public class PopupCharge : BCLayer
{
	public static event Action<ChargeEventType> StartUrlEvent;

	public ChargeInAppLayout[] chargeInAppLayouts;
	public ChargeEventLayout[] chargeEventLayouts;
	public FreeChargeLayout_Video freeChargeLayoutVideo;
	public GameObject popupIsWatchVideoObj;

	/// <summary>ChargeEventType 순서의 이벤트 주소</summary>
	public string[] urlEvent;

	/// <summary>
	/// Rows are drawn first so they are current on opening. The subscriptions then keep them
	/// current only while the popup is enabled.
	/// </summary>
	void OnEnable()
	{
		SetEventLayout(ChargeEventType.URLEVENT);
		SetVideoLayout();

		Base.EventGetReward += SetEventLayout;
		Base.ChangeNumberOfVideoOfGetCoin += SetVideoLayout;
	}

	void OnDisable()
	{
		Base.EventGetReward -= SetEventLayout;
		Base.ChangeNumberOfVideoOfGetCoin -= SetVideoLayout;
	}

	// 참여한 이벤트 줄은 완료로 보인다.
	void SetEventLayout(ChargeEventType _type)
	{
		// The event type passed in is not used. Every row is redrawn from its own saved join flag.
		foreach (ChargeEventLayout layout in chargeEventLayouts)
		{
			bool isJoin = Singleton<SaveData>.Instance.GetIsJoinEvent(layout.chargeEventType);
			// A joined event disables its button and hides its price.
			layout.btJoin.isEnabled = !isJoin;
			layout.priceObj.SetActive(!isJoin);
			layout.labelPrice.text = BaseSingleton.urlEventReward.ToString();
		}
	}

	// 오늘 본 동영상 수 / 5, 다 보면 오늘은 닫힌다.
	void SetVideoLayout()
	{
		bool isCanShow = Singleton<SaveData>.Instance.IsCanShowVideo();
		// The limit 5 is written into the text itself. IsCanShowVideo alone decides whether the
		// button is enabled.
		freeChargeLayoutVideo.labelNumber.text = string.Format("{0}/5", Singleton<SaveData>.Instance.numberOfVideo);
		freeChargeLayoutVideo.btJoin.isEnabled = isCanShow;
		freeChargeLayoutVideo.priceObj.SetActive(isCanShow);
		freeChargeLayoutVideo.labelPrice.text = BaseSingleton.videoReward.ToString();
	}

	public void OnClickBtBuy(ChargeInAppLayout _layout)
	{
		// SILVER_3300 -> sp_g_silver_3300
		Singleton<PaymentWallManager>.Instance.InappPurchase("sp_g_" + _layout.chargeInAppType.ToString().ToLower());
	}

	public void OnClickBtJoinEvent(ChargeEventLayout _layout)
	{
		// The button is disabled at once. After the next redraw, the saved join flag decides its
		// state.
		_layout.btJoin.isEnabled = false;
		// The enum value indexes the URL array, so URLEVENT = 0 reads urlEvent[0].
		Application.OpenURL(urlEvent[(int)_layout.chargeEventType]);

		if (StartUrlEvent != null)
		{
			StartUrlEvent(_layout.chargeEventType);
		}
	}

	public void OnClickBtVideo()
	{
		// The localized text276 template receives the video reward amount as its {0}.
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(popupIsWatchVideoObj, CallbackWatchVideo, string.Format(Localization.Get("text276"), BaseSingleton.videoReward));
	}

	private void CallbackWatchVideo(PopupRespond respond, object obj)
	{
		if (respond == PopupRespond.YES)
		{
			// Base 가 광고 보상 뒤 300 을 주고 본 수를 올린다.
			Singleton<BaseSingleton>.Instance.videoType = VideoType.GETCOIN;
			// videoType tells the ad completion handler which reward to give, so it has to be set
			// before the ad starts.
			Singleton<TGSDKManager>.Instance.ShowVideoAd();
		}
	}
}
