using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BecomeSDK;
using UnityEngine.Events;

public class CouponID : Singleton<CouponID>
{
    /// <summary>
    /// 프로젝트 변경시 자동 쿠폰 생성을 사용하려면 AutoGetID를 체크합니다.
    /// </summary>
    public bool AutoGetID = true;
    /// <summary>
    /// 생성이 여러이유 등으로 실패했을 경우 재시도 횟수 입니다.
    /// </summary>
    public int retryTime = 3;
    public string packageName = string.Empty;
    /// <summary>
    /// 쿠폰 사용자 ID를 가져옵니다.
    /// </summary>
    public string UserID
    {
        get
        {
            if (PlayerPrefs.HasKey(BecomeUserIDKey))
                return PlayerPrefs.GetString(BecomeUserIDKey);
            return string.Empty;
        }
        set
        {
            PlayerPrefs.SetString(BecomeUserIDKey, value);
        }
    }

    private const string BecomeUserIDKey = "BecomeUserID";

    //유저 ID 요청 상태
    private bool getUserIDSuccess = false;
    private int getUserIDRetry = 0;

    /// <summary>
    /// 쿠폰시스템 사용자 ID를 삭제합니다.
    /// </summary>
    public void DeleteBecomeUserID()
    {
        PlayerPrefs.DeleteKey(BecomeUserIDKey);
    }
        
    // Use this for initialization
    void Awake()
    {
        if (AutoGetID == false)
            return;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogError("CouponID Offline");
            return;
        }
        if (PlayerPrefs.HasKey(BecomeUserIDKey) == true)
            return;
        StartCoroutine(getUserID_process());
    }    

    /// <summary>
    /// 쿠폰 사용자 ID를 가져옵니다.
    /// </summary>
    public void getUserID(UnityAction callback)
    {        
        //기존 프로세스 제거
        StopAllCoroutines();
        getUserIDRetry = 0;
        //프로세스 시작
        StartCoroutine(getUserID_process(callback));
    }

    //해당 앱의 사용자 ID를 받아옵니다.
    IEnumerator getUserID_process(UnityAction SuccessCallback = null)
    {
        WWW www = HttpConnect.LoadIDCreate(packageName);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string json = www.text;
            if (string.IsNullOrEmpty(json))
                json = "{}";
			#if UNITY_EDITOR
            Debug.Log(json);
			#endif
            
            JSONObject jsonObject = JSONObject.Create(json);
            string ID = jsonObject["id"]?.str;
            switch (jsonObject["state"]?.str)
            {
                case "0": //성공
                    if (string.IsNullOrEmpty(ID) == false)
                        UserID = ID;
                    else
                        Debug.LogError("CouponID null error");

                    getUserIDSuccess = true;
			#if UNITY_EDITOR
					Debug.Log("CouponID Done");
			#endif
                    if (SuccessCallback != null)
                        SuccessCallback();
                    break;
                case "1": //aosApi POST 값 이상
                    Debug.LogError("CouponID aosApi POST값 이상 Err");
                    break;
                case "2": //등록된 쿠폰 ID 없는 APP
                    Debug.LogError("CouponID 해당앱 쿠폰 등록 필요 Err");
                    break;
                case "3": //기타 실쟁
                    Debug.LogError("CouponID 기타 실쟁");
                    break;
            }
        }
        else
        {
            Debug.LogError("CouponID getUserID_process error : " + www.error);
        }

        //실패시 다시 한번 해본다
        if (getUserIDSuccess == false)
        {
            if (getUserIDRetry < retryTime)
            {
                getUserIDRetry++;
                StartCoroutine(getUserID_process(SuccessCallback));
            }
            else //재시도 했지만 최종 실패...
            {
                Debug.LogError("CouponID getUserID. over retry");
            }
        }
    }
}
