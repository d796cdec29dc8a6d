/*
 * Sets up the Together ad SDK for rewarded video. Start assigns every SDK callback and then
 * initializes the SDK with the app ID. Once initialization reports back, the first ad preload is
 * requested. ShowVideoAd either shows an ad for the scene ID or, if none is ready, asks for
 * another preload. Only reward success reaches other code, through OnVideoReward; the other
 * callbacks just log.
 */
using UnityEngine;
using System;
using Together;


public class TGSDKManager : Singleton<TGSDKManager>
{
    public string yumobAppID = string.Empty;
    public string yumobSceneID = string.Empty;

    public event Action OnVideoReward;

    void Start()
    {
        TGSDK.SetDebugModel(true);
        // All handlers are in place before Initialize is called below.
        TGSDK.SDKInitFinishedCallback = OnYoMobInitFinished;
        TGSDK.AdShowSuccessCallback = OnAdShowSuccessCallback;
        TGSDK.AdCompleteCallback = OnAdCompleteCallback;
        TGSDK.AdCloseCallback = OnAdCloseCallback;
        TGSDK.AdRewardSuccessCallback = OnAdRewardSuccessCallback;
        TGSDK.AdRewardFailedCallback = OnAdRewardFailedCallback;
        TGSDK.PreloadAdSuccessCallback = OnYoMobPreloadSuccess;
        TGSDK.PreloadAdFailedCallback = OnYoMobPreloadFail;

        TGSDK.Initialize(yumobAppID, "10053");
    }

    private void OnYoMobInitFinished(string _msg)
    {
        Debug.Log("OnYoMobInitFinished : " + _msg);
        // Preloading waits until the init-finished callback, after the SDK has reported back.
        TGSDK.PreloadAd();
    }

    private void OnAdShowSuccessCallback(string _msg)
    {
        Debug.Log("OnAdShowSuccessCallback : " + _msg);
    }

    private void OnAdCompleteCallback(string _msg)
    {
        Debug.Log("OnAdCompleteCallback : " + _msg);
        
    }

    private void OnAdCloseCallback(string _msg)
    {
        Debug.Log("OnAdCloseCallback : " + _msg);
    }

    private void OnAdRewardSuccessCallback(string _msg)
    {
        Debug.Log("OnAdRewardSuccessCallback : " + _msg);
        // With no subscribers the event field is null, so it is only invoked when it has at least
        // one.
        if (OnVideoReward != null)
        {
            OnVideoReward();
        }
    }

    private void OnAdRewardFailedCallback(string _msg)
    {
        Debug.Log("OnAdRewardFailedCallback : " + _msg);
    }

    private void OnYoMobPreloadSuccess(string _msg)
    {
        Debug.Log("OnYoMobPreloadSuccess : " + _msg);
    }

    private void OnYoMobPreloadFail(string _msg)
    {
        Debug.Log("OnYoMobPreloadFail : " + _msg);
    }

    public void ShowVideoAd()
    {
        Debug.Log("OnClickShowVideo Try Ads");
        if (TGSDK.CouldShowAd(yumobSceneID))
        {
            TGSDK.ShowAd(yumobSceneID);
        }
        else
        {
            Debug.Log("OnClickShowVideo Fail Ads");
            // Nothing is shown on this call; a later ShowVideoAd can succeed once the preload
            // succeeds.
            TGSDK.PreloadAd();
        }
    }
}
