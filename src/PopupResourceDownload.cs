/*
 * Popup that downloads the listed asset bundles when the saved version differs from the latest
 * one, showing progress on a slider and labels. When the versions match, it requests the bundles
 * again without handlers and closes after one second. On the Main scene it hides the banner while
 * enabled. A finished download saves the latest version and closes with YES; a failure closes with
 * NO.
 */
using UnityEngine;

public class PopupResourceDownload : BCLayer
{
	public UISlider slider;
	public UILabel labelNumber;
	public UILabel labelMent;

	public UI2DSprite image;

	private string imageName = "p00_down_bg";

	/// <summary>
	/// Paired by position with downMent; both hold eight entries.
	/// </summary>
	private string[] fileList = {"Background.assetBundle", "BGM.assetBundle", "BOOK.assetBundle", "SONG.assetBundle", "ETCVOICE.assetBundle", "Illust.assetBundle", "LookChange.assetBundle", "Share.assetBundle"};
	private int currentIndex;

	private string[] downMent = {"text252", "text253", "text254", "text255", "text256", "text257", "text258", "text259"};

	void Start()
	{
		image.sprite2D = Resources.Load<Sprite>(string.Format("Image/Main/{0}", 
			Singleton<BaseSingleton>.Instance.GetImageNameForLanguage(imageName)));
	}

	void OnEnable()
	{
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
			Singleton<BaseBannerManager>.Instance.ActiveBanner(false, BCSceneManager.Instance.CurrentScene().ToString());		
		settingDownload_();
	}
	
	/// <summary>
	/// Handlers are attached before the coroutine starts, so the first progress events reach this
	/// popup; OnDisable detaches them.
	/// </summary>
	public void settingDownload_()
	{
		if(Singleton<SaveData>.Instance.resourceDownlodeVersion != Singleton<SaveData>.Instance.resourceDownloadVersion_Last)
		{
			Debug.Log("!!!!!!!");
			Singleton<AssetBundleManager>.Instance.downloadProgress += onDownLoadProgress;
			Singleton<AssetBundleManager>.Instance.downloadComplete += onDownLoadComplete;
			Singleton<AssetBundleManager>.Instance.downloadFailed += onDownLoadFailed;

			// Each URL is the shared bundle base address followed by one file name, in fileList
			// order.
			string[] urls = new string[fileList.Length];
			
			for(int i=0; i<urls.Length; i++)
			{
				urls[i] = string.Format("{0}{1}",
				                        	Singleton<Strings>.Instance.URL_ASSETBUNDLE,
				                        		fileList[i]);
				Debug.Log("urls : "+urls[i]);
			}
			StartCoroutine(Singleton<AssetBundleManager>.Instance.assetBundleRequestArray(urls, Singleton<SaveData>.Instance.resourceDownloadVersion_Last));	
		}
		else if(Singleton<SaveData>.Instance.resourceDownlodeVersion == Singleton<SaveData>.Instance.resourceDownloadVersion_Last)
			Load();
	}

	void OnDisable()
	{
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
			Singleton<BaseBannerManager>.Instance.ActiveBanner(true, BCSceneManager.Instance.CurrentScene().ToString());
		Singleton<AssetBundleManager>.Instance.downloadProgress -= onDownLoadProgress;
		Singleton<AssetBundleManager>.Instance.downloadComplete -= onDownLoadComplete;
		Singleton<AssetBundleManager>.Instance.downloadFailed -= onDownLoadFailed;
	}

	private void Load()
	{
		Debug.Log("@@@@@");
		// Assigning null drops every subscriber, so the request below runs with no handlers.
		// Closing then depends only on the fixed one-second Invoke.
		Singleton<AssetBundleManager>.Instance.downloadProgress = null;
		Singleton<AssetBundleManager>.Instance.downloadComplete = null;
		Singleton<AssetBundleManager>.Instance.downloadFailed = null;

		string[] urls = new string[fileList.Length];
		
		for(int i=0; i<urls.Length; i++)
		{
			urls[i] = string.Format("{0}{1}",
			                        	Singleton<Strings>.Instance.URL_ASSETBUNDLE,
			                        		fileList[i]);
			Debug.Log("urls : "+urls[i]);
		}
		StartCoroutine(Singleton<AssetBundleManager>.Instance.assetBundleRequestArray(urls, Singleton<SaveData>.Instance.resourceDownloadVersion_Last));
		Invoke("LoadComplete", 1.0f);
	}

	void LoadComplete()
	{
		EndLayer(PopupRespond.YES);
	}

	/// <summary>
	/// index is one-based: with index 3 of 8 the label reads (3 / 8) and the text comes from
	/// downMent[2].
	/// </summary>
	private void onDownLoadProgress(float progress, int index, int totalSize)
	{
		slider.value = progress;
		labelNumber.text =  string.Format("[394F8EFF]([-][519EE0FF]{0}[-][394F8EFF] / {1})[-]", index, totalSize);
		
		currentIndex = index;

		labelMent.text = Localization.Get(downMent[index-1]);
	}
	
	private void onDownLoadComplete()
	{
		// Saving the version makes the next opening take the Load path instead of downloading
		// again.
		Singleton<SaveData>.Instance.resourceDownlodeVersion = Singleton<SaveData>.Instance.resourceDownloadVersion_Last;
		Invoke("LoadComplete", 1.0f);
	}
	
	private void onDownLoadFailed()
	{
		EndLayer(PopupRespond.NO);
	}
}
