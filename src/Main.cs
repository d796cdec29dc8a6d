using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 메인 씬: 폰(이름, 캐릭터 선택)과 프리미엄 버튼, 출석, 리소스 다운로드, 리뷰 팝업.
/// </summary>
public class Main : BCScene
{
	public static event Action GetRewardReview;

	/// <summary>메인이 한번이라도 시작되었는지</summary>
	public static bool mMainStartFlag = false;

	public Select_Phone selectPhone;
	public PremiumManager premiumManager;
	public PopupManager_Main popupManager;

	public GameObject popupResourceDownloadObj;
	public GameObject popupAttendObj;
	public GameObject popupReviewObj;

	public UILabel labelMoney;
	public GameObject moneyAniPrefab;

	void OnEnable()
	{
		SaveData.ChangeMoney += ShowChangeMoney;

		// 하루의 첫 방문이면 오늘 그만보기를 초기화한다 (프리미엄 버튼이 켜지기 전에).
		if (Singleton<SaveData>.Instance.isFirstAttenToday())
		{
			Singleton<SaveData>.Instance.ResetIsNViewToday();
		}

		// 다른 씬(프롤로그의 Choice)에서 리뷰를 했으면 기다리던 리뷰 팝업은 열지 않는다.
		if (Singleton<SaveData>.Instance.isReview)
		{
			RemoveWaitLayer(popupReviewObj.GetComponent<BCLayer>());
		}
	}

	void OnDisable()
	{
		SaveData.ChangeMoney -= ShowChangeMoney;
	}

	// 잔액 표시와 증감 애니메이션
	void ShowChangeMoney(long _gap)
	{
		labelMoney.text = Singleton<SaveData>.Instance.money.ToString();
		GameObject moneyAni = Instantiate<GameObject>(moneyAniPrefab);
		moneyAni.transform.parent = labelMoney.transform;
		moneyAni.GetComponent<MoneyAni>().SetValue(_gap);
	}

	public void OnClickBtCharge()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChargeObj);
	}

	void Start()
	{
		mMainStartFlag = true;
		labelMoney.text = Singleton<SaveData>.Instance.money.ToString();
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_main", SettingSoundType.BGM);

		// 세션의 첫 메인이면 번들을 불러오고, 버전이 다르면 (다운로드가 실패했어도) 내려받는다.
		PopupManager_Base basePopupManager = Singleton<BaseSingleton>.Instance.popupManager;
		if (Singleton<BaseSingleton>.Instance.isFirstMain || Singleton<SaveData>.Instance.resourceDownlodeVersion != Singleton<SaveData>.Instance.resourceDownloadVersion_Last)
		{
			Singleton<BaseSingleton>.Instance.isFirstMain = false;
			basePopupManager.OpenPopup(popupResourceDownloadObj);
		}

		// 하루의 첫 방문: 출석 보상
		if (Singleton<SaveData>.Instance.isFirstAttenToday())
		{
			basePopupManager.OpenPopup(popupAttendObj, null, null, true);
		}

		OpenReview(popupReviewObj, GetRewardReview);

		// 프롤로그를 안 봤으면 (새 저장, 엔딩 뒤) 프롤로그로 간다.
		if (!Singleton<SaveData>.Instance.isWatchedPrologue)
		{
			StartCoroutine(ToPrologue());
		}
	}

	/// <summary>
	/// 스토리의 배경과 음악은 번들에서 오므로 다운로드 팝업이 닫힌 뒤에 간다. 메인은 스택에 남아
	/// (Choice 의 Next 가 돌아온다) 출석과 리뷰 팝업은 메인에서 기다리다가, 메인으로 돌아오면 곧
	/// 차례로 열린다. 그 사이에 리뷰를 했으면 리뷰 팝업은 빠진다 (OnEnable).
	/// </summary>
	IEnumerator ToPrologue()
	{
		while (popupResourceDownloadObj.activeSelf)
		{
			yield return null;
		}
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Story.ToString(), null);
	}

	/// <summary>
	/// 리뷰를 안 했으면 리뷰 팝업을 열고, OK 면 리뷰 링크를 열고 보상 이벤트를 보낸다.
	/// </summary>
	public static void OpenReview(GameObject popupObj, Action rewardEvent)
	{
		if (Singleton<SaveData>.Instance.isReview)
		{
			return;
		}

		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(popupObj, (respond, obj) =>
		{
			if (respond == PopupRespond.YES)
			{
				Application.OpenURL(Singleton<Strings>.Instance.REVIEW_LINK);
				Singleton<SaveData>.Instance.isReview = true;
				if (rewardEvent != null)
				{
					rewardEvent();
				}
			}
		}, null, true);
	}

	public void OnClickBtSetting()
	{
		popupManager.OpenPopup(popupManager.PopupSettingObj);
	}

	public void OnClickBtCollection()
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Collection.ToString(), null);
	}
}
