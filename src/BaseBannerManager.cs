/*
 * Hides the banner when it starts. It shows the banner again at the start of any scene change
 * except one to "Permission"; in this code, ActiveBanner is only passed true.
 */
using UnityEngine;

public class BaseBannerManager : Singleton<BaseBannerManager>
{
    #region [변수]

    public GameObject bannerObj;
    
    #endregion

    void Start()
    {
        bannerObj.SetActive(false);
    }

    #region [베너(프로모션) 광고]

    void OnEnable()
    {
        BCSceneManager.Instance.SceneChageStart += SceneChangeStart;
    }

    void OnDisable()
    {
        BCSceneManager.Instance.SceneChageStart -= SceneChangeStart;
    }

    private void SceneChangeStart(string sceneName)
    {
        if (sceneName != "Permission")
        {
            ActiveBanner(true, sceneName);
        }
    }

    public void ActiveBanner(bool _isActive, string sceneName)
    {
        bannerObj.SetActive(_isActive);
    }
    #endregion
}
