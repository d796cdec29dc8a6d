/*
 * Sets up the app when the base scene starts and turns purchase, ad, coupon, URL-event, membership
 * and review callbacks into saved rewards. Start fixes screen and frame settings, hooks the
 * scene-change animations, initializes the payment, save, XML and time singletons, applies saved
 * volumes and loads the localization CSV. OnEnable and OnDisable add and remove the reward
 * handlers as matching pairs. Most handlers add to SaveData first, then start a coroutine that
 * waits a moment and shows a toast through the BaseSingleton popup manager. The static events tell
 * other screens that a coin-video count, premium state or URL-event reward has changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Base : MonoBehaviour
{
    #region [Delegate 선언]

    /// <summary>
    /// Raised from DelayVideoAdReward when the finished video was a voice preview.
    /// </summary>
    public static event Action StartVoicePreview;
    /// <summary>
    /// Raised after a coin video has paid its reward and the video count has gone up.
    /// </summary>
    public static event Action ChangeNumberOfVideoOfGetCoin;
    /// <summary>
    /// Raised with the event type after waitAndGetUrlEventReward has paid a URL-event reward.
    /// </summary>
    public static event Action<ChargeEventType> EventGetReward;
    public static event Action ChageIllustButtonState;
    public static event Action ChangeMembershipButtonState;
    public static event Action ChangeLookChangeButtonState;
    /// <summary>
    /// Raised after every purchase whose id does not contain "silver", including ids that match
    /// none of the package cases.
    /// </summary>
    public static event Action ChangePremiumState;

    #endregion
    #region [변수]

    /// <summary>
    /// Animator state names that SceneChangeStart and SceneChangeEnd play, so they must match
    /// states in sceneChangeAni.
    /// </summary>
    private const string sceneChangeAni_StartName	= "SceneDisappear";
    private const string sceneChangeAni_EndName		= "SceneAppear";

    public Animator sceneChangeAni;

    public Transform touchPrefabParent;
    public GameObject touchPrefab;

    public UILabel Label_Download;

    public GameObject illustObj;
     
    #endregion
    #region [유니트 콜백 함수]

    void Start()
    {
        // Keeps the device screen from dimming or sleeping while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off here for the 45
        // fps cap to take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 45;

        // OnEnable has added these handlers already; they are taken off first, so each scene change
        // calls them once.
        BCSceneManager.Instance.SceneChageStart -= SceneChangeStart;
        BCSceneManager.Instance.SceneChageEnd -= SceneChangeEnd;
        BCSceneManager.Instance.SceneChageStart += SceneChangeStart;
        BCSceneManager.Instance.SceneChageEnd += SceneChangeEnd;
        BCSceneManager.Instance.Exit += Exit;
        BCSceneManager.Instance.resourceAutoUnLoad = true;

        // SaveData is initialized here, before the volume loop and the userId check below read
        // from it.
        Singleton<PaymentWallManager>.Instance.Init();
        Singleton<SaveData>.Instance.Init();
        // The saved volumes go into their audio categories, so they are heard before the settings popup is opened.
        foreach (SettingSoundType type in Enum.GetValues(typeof(SettingSoundType)))
        {
            AudioController.GetCategory(type.ToString()).Volume = Singleton<SaveData>.Instance.GetSoundVolume(type);
        }
        Singleton<GetXmlData>.Instance.GetData();
        Singleton<TimeManager>.Instance.startGetServerTime();

        // The join-verification coroutine starts only when no user id has been saved, and it runs
        // on this component.
        if (Singleton<SaveData>.Instance.userId == null)
        {
            StartCoroutine(Singleton<CuponProcess>.Instance.JoinVerification());
        }

        //로컬라이징
        byte[] csv = null;
        // If the Localization text asset is missing, csv stays null and is passed to LoadCSV
        // unchanged.
        TextAsset textasset = Resources.Load<TextAsset>("Localization");
        if (textasset != null)
        {
            csv = textasset.bytes;
        }
        
        Localization.LoadCSV(csv, false);
        // The language is the enum name of BaseSingleton.mLang, which BaseSingleton.Awake sets to
        // ChineseSimplified.
        Localization.language = Singleton<BaseSingleton>.Instance.mLang.ToString();
    }
    
    /// <summary>
    /// Every handler added here has its matching removal in OnDisable, so a new subscription needs
    /// to be added in both places.
    /// </summary>
    void OnEnable()
    {
        BCSceneManager.Instance.SceneChageStart += SceneChangeStart;
        BCSceneManager.Instance.SceneChageEnd += SceneChangeEnd;
        SaveData.ChangeMembership += ChangeMembershipGrade;

        PaymentWallManager mgr = Singleton<PaymentWallManager>.Instance;
        mgr.PurchaseSucceedEvent += InAppSuccess;

        Singleton<TGSDKManager>.Instance.OnVideoReward += VideoFinished;
        CuponProcess.EventGetCuponReward += CuponReward;
        PopupCharge.StartUrlEvent += StartUrlEvent;

        // Review requests from ChoiceScene and from Main both go to the same handler, and that
        // handler pays only once.
        ChoiceScene.GetRewardReview += GetRewardReview;

        Main.GetRewardReview += GetRewardReview;
    }

    void OnDisable()
    {
        BCSceneManager.Instance.SceneChageStart -= SceneChangeStart;
        BCSceneManager.Instance.SceneChageEnd -= SceneChangeEnd;
        SaveData.ChangeMembership -= ChangeMembershipGrade;

        PaymentWallManager mgr = Singleton<PaymentWallManager>.Instance;
        mgr.PurchaseSucceedEvent -= InAppSuccess;

        Singleton<TGSDKManager>.Instance.OnVideoReward -= VideoFinished;
        CuponProcess.EventGetCuponReward -= CuponReward;
        PopupCharge.StartUrlEvent -= StartUrlEvent;

        ChoiceScene.GetRewardReview -= GetRewardReview;
        Main.GetRewardReview -= GetRewardReview;
    }

	// Update is called once per frame
	void Update ()
    {
        // Mouse button 0 also fires for a touch, because Unity simulates mouse input from touches
        // by default.
        if (Input.GetMouseButtonDown(0))
	    {
            CreateTouchParticle(Input.mousePosition);
	    }
	}
    
    #endregion
    #region [파티클]

    private void CreateTouchParticle(Vector2 pos)
    {
        // The particle is created at the origin, then reparented and moved to the tapped point.
        GameObject touchParticle = Instantiate(touchPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        touchParticle.transform.parent = touchPrefabParent;
        // The Vector2 becomes a Vector3 with z 0, so ScreenToWorldPoint is given zero depth from
        // the camera tagged MainCamera.
        touchParticle.transform.position = Camera.main.ScreenToWorldPoint(pos);
    }

    #endregion
    #region [씬 체인지]

    /// <summary>
    /// 씬 이동 시작 콜백
    /// </summary>
    /// <param name="sceneName"></param>
    private void SceneChangeStart(string sceneName)
    {
        // Sets a 0.5 second start delay on each scene change, and then plays the disappear
        // animation.
        BCSceneManager.Instance.sceneChageStartDelay = 0.5f;
        sceneChangeAni.Play(sceneChangeAni_StartName);
    }

    /// <summary>
    /// 씬 이동 종료 콜백
    /// </summary>
    /// <param name="sceneName"></param>
    private void SceneChangeEnd(string sceneName)
    {
        BCSceneManager.Instance.LogStack();
        sceneChangeAni.Play(sceneChangeAni_EndName);
    }
    
    /// <summary>
    /// 게임 종료
    /// </summary>
    private void Exit()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }


    /// <summary>
    /// Adds membership buff points only while isDontGetMembershipReward is true. The grade's int
    /// value indexes each character's membership table, so a grade worth 2 adds entry [2].buffPoint
    /// to every character.
    /// </summary>
    private void ChangeMembershipGrade(MembershipGrade grade)
    {
        if (Singleton<SaveData>.Instance.isDontGetMembershipReward)
        {
            // Covers the CharacterList values 1 to 5; value 0 is skipped.
            for (int i = 1; i < 6; ++i)
            {
                CharacterList characterList = (CharacterList)i;
                Singleton<SaveData>.Instance.characterdata[characterList].buffPoint += Singleton<GetXmlData>.Instance.dicMembershipGradeData[characterList][(int)grade].buffPoint;
            }

            // The level-up popup opens only once Main has started; the points are added either
            // way.
            if (Main.mMainStartFlag)
            {
                Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLevelUpMembership, null, true, false, null);
            }
        }
    }

    /// <summary>
    /// For each of BOY1 to BOY5, stores 42 keys under "CharacterType_BOY{i}_key_listMetDay". Each j
    /// from 1 to 14 gives three keys; for i=2 and j=3 these are "BOY2_3", "BOY2_3YES" and
    /// "BOY2_3NO".
    /// </summary>
    private void GetSaveFile()
    {
        for (int i = 1; i < 6; i++)
        {
            List<string> tempList = new List<string>();
            for (int j = 1; j < 15; j++)
            {
                string tempKey = string.Format("BOY{0}_{1}", i, j);

                string[] tempKeyList = new string[]    { 
                                                            tempKey, 
                                                            string.Format("{0}YES", tempKey), 
                                                            string.Format("{0}NO", tempKey), 
                                                        };

                foreach (string key in tempKeyList)
                {
                    tempList.Add(key);
                }
            }

            SaveDataType.MD5Prefs.mSetList<string>(string.Format("CharacterType_BOY{0}_key_listMetDay",i), tempList);
        }
    }

    #endregion
    #region [일러스트]

    /// <summary>
    /// IntroManager calls this when the intro finishes.
    /// </summary>
    public void ActiveIllust()
    {
        illustObj.SetActive(true);
    }
    
    public void OnClickIllust()
    {
        // The illustration is destroyed before the push to Main, so it does not come back when
        // returning to this scene object.
        Destroy(illustObj);
        ToMain();
    }

    /// <summary>
    /// 메인 스크린으로 이동
    /// </summary>
    public void ToMain()
    {
        // Pushes the Main scene by its SceneList name and passes no data.
        BCSceneManager.Instance.Action
            (
            BCSceneManager.ACTION.ACTION_PUSH,
            SceneList.Main.ToString(),
            null
            );

    }
    #endregion
    #region [인앱성공]

    /// <summary>
    /// A null product is ignored. An id containing "silver" adds the product's cash and bonus to
    /// money and membership points. For example, cash 1000 and bonus 10 add exactly those amounts,
    /// and a 0.5 second delayed toast lists both.
    /// </summary>
    public void InAppSuccess(PaymentWallManager.Product _product)
    {
        if (_product != null)
        {
            if (_product.product_id.Contains("silver"))
            {
                Singleton<SaveData>.Instance.money += _product.product_give_cash;
                Singleton<SaveData>.Instance.membershipPoint += _product.product_bonus;
                
                if (Main.mMainStartFlag)
                {
                    StartCoroutine(ShowGetReward(money: _product.product_give_cash, membership: _product.product_bonus));
                }

            }//if
            else
            {
                
                // Each known package adds a fixed coin amount and records its premium type; an
                // unknown id adds nothing but still raises ChangePremiumState.
                switch(_product.product_id)
                {
                    case "sp_g_package1_11000" : 
                        Singleton<SaveData>.Instance.money += 150000;
                        Singleton<SaveData>.Instance.AddIsBuyPremium(PremiumType.BIGCOIN);

                        if (Main.mMainStartFlag)
                        {
                            StartCoroutine(ShowInappMessage(Localization.Get("text279")));
                        }

                        break;
                    case "sp_g_package2_4400" :
                        Singleton<SaveData>.Instance.money += 80000;
                        Singleton<SaveData>.Instance.AddIsBuyPremium(PremiumType.SMALLCOIN);

                        if (Main.mMainStartFlag)
                        {
                            StartCoroutine(ShowInappMessage(Localization.Get("text280")));
                        }

                         break;

                    case "sp_g_package3_5500":
                        Singleton<SaveData>.Instance.money += 65000;
                        // This package also gives item index pajamaIndex (1) to characters 1 to 5.
                        for (int i = 1; i < 6; ++i)
                        {
                            Singleton<SaveData>.Instance.characterdata[(CharacterList)i].ChangeItemData(BaseSingleton.pajamaIndex);
                        }

                        Singleton<SaveData>.Instance.AddIsBuyPremium(PremiumType.PAJAMA);

                        if (Main.mMainStartFlag)
                        {
                            StartCoroutine(ShowInappMessage(Localization.Get("text281")));
                        }

                        break;
                }

                if (ChangePremiumState != null)
                {
                    ChangePremiumState();
                }
            }

        }//if
    }//InAppSuccess

    /// <summary>
    /// Waits 0.3 seconds, then shows the message as a toast for 3 seconds.
    /// </summary>
    IEnumerator ShowInappMessage(string _message)
    { 
        yield return new WaitForSeconds(0.3f);
        Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(_message, 3.0f);
    }

    #endregion
    #region [전담]

    /// <summary>
    /// Adds the offerwall points straight to money and shows the coin toast.
    /// </summary>
    private void OfferwallSuccess(int _point)
    {
        Singleton<SaveData>.Instance.money += _point;

        StartCoroutine(ShowGetReward(money: _point));
    }

    #endregion
    #region [광고]

    private void VideoFinished()
    {
        // The reward is paid 0.5 seconds after the video ends; the coroutine decides what to pay
        // from BaseSingleton.videoType.
        StartCoroutine(DelayVideoAdReward());
    }

    private IEnumerator DelayVideoAdReward()
    {
        yield return new WaitForSeconds(0.5f);
        switch (Singleton<BaseSingleton>.Instance.videoType)
        {
            case VideoType.GETCOIN:

                // Adds videoReward (300 coins) and increases the saved count of watched coin
                // videos.
                Singleton<SaveData>.Instance.money += BaseSingleton.videoReward;
                Singleton<SaveData>.Instance.PlusNumberOfVideo();

                if (Base.ChangeNumberOfVideoOfGetCoin != null)
                {
                    Base.ChangeNumberOfVideoOfGetCoin();
                }

                StartCoroutine(ShowGetReward(money: BaseSingleton.videoReward));
                break;

            case VideoType.VOICEPREVIEW:

                // The preview starts, and its toast shows, only if something has subscribed to
                // StartVoicePreview.
                if (Base.StartVoicePreview != null)
                {
                    Base.StartVoicePreview();
                    Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text85"), 3.0f);
                }
                break;
        }
    }

    #endregion
    #region [화폐 획득 토스트 메세지]

    /// <summary>
    /// The default of -1 means the amount was not given; only positive amounts add a part. With
    /// money 300 and no membership, only the text276 part is built, and it is wrapped in text278.
    /// When both amounts are zero or less, no toast appears.
    /// </summary>
    private IEnumerator ShowGetReward(int money = -1, int membership = -1)
    {
        yield return new WaitForSeconds(0.5f);
        string message = string.Empty;
        if (money > 0)
        {
            message = string.Format(Localization.Get("text276"),money);
        }


        if (membership > 0)
        {
            message += string.Format(Localization.Get("text277"), membership);
        }

        if (message != string.Empty)
        {
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text278"), message), 3.0f);
        }
    }
    

    #endregion
    #region [쿠폰이용권에 의한 루비 지급]

    private void CuponReward()
    {
        // Opens the coupon-reward popup; the coins themselves are not added here.
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupCuponRewardObj, null, null, true, null);
    }

    #endregion
    #region [URL 이벤트]

    private void StartUrlEvent(ChargeEventType _type)
    {
        StartCoroutine(waitAndGetUrlEventReward(_type));
    }

    /// <summary>
    /// After 1.5 seconds, adds urlEventReward (300), records that this event type was joined, shows
    /// a toast with the amount and then raises EventGetReward.
    /// </summary>
    private IEnumerator waitAndGetUrlEventReward(ChargeEventType _type)
    {
        yield return new WaitForSeconds(1.5f);
        int reward = BaseSingleton.urlEventReward;
        Singleton<SaveData>.Instance.money += reward;
        Singleton<SaveData>.Instance.SetIsJoinEvent(_type);
        Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(string.Format(Localization.Get("text88"), reward), 3.0f);

        if (Base.EventGetReward != null)
        {
            Base.EventGetReward(_type);
        }
    }

    #endregion
    #region [리뷰]

    private void GetRewardReview()
    {
        // Invoke looks up the method by its string name, so renaming waitAndReviewReward would
        // silently stop the reward.
        Invoke("waitAndReviewReward", 1.5f);
    }

    /// <summary>
    /// The review reward is paid only once; dontGetReviewReward is set when it is paid.
    /// </summary>
    private void waitAndReviewReward()
    {
        if (!Singleton<SaveData>.Instance.dontGetReviewReward)
        {
            // Adds reviewReward (500) to money.
            Singleton<SaveData>.Instance.money += BaseSingleton.reviewReward;
            Singleton<SaveData>.Instance.dontGetReviewReward = true;

            StartCoroutine(ShowGetReward(money: BaseSingleton.reviewReward));
        }
    }

    #endregion
}
