using UnityEngine;
using System.Collections.Generic;

//음성 리스트의 아이템 하나 (프리팹): 구매 전엔 Item_None, 구매 후(또는 미리듣기 중)엔 Item_Play 를 보여준다.
public class ItemData : MonoBehaviour
{
	//구매 전 UI
	public Item_None itemNone;
	//구매 후 재생 UI
	public Item_Play itemPlay;

	//반복 재생 (Item_Play 의 replay 버튼)
	public bool isRePlay;

	//클립 길이(초)
	public float playTime;

	//멈춰 있을 때 다음 재생이 시작될 위치(초)
	public float startTime;

	//재생할 오디오 아이템 이름: {who}_{BOOK|SONG}_{index}
	public string audioId { get; private set; }

	public ItemState itemState { get; private set; }

	private CharacterList who;
	private ItemType itemType;
	private AudioData audioData;
	private Voice voice;

	//재생 시작 시각 (Time.time 기준, 탐색하면 옮겨진다)
	private float clockStart;
	private AudioObject audioObject;
	private List<SubTitleInfo> subTitles;

	//광고를 보고 얻은 미리듣기 (끝나면 사라진다)
	private bool isPreview;

	//--------------------------------------------------  Function  ------------------------------------------------------]

	private void OnEnable()
	{
		Base.StartVoicePreview += StartPreview;

		if (audioData != null)
		{
			itemPlay.SetValue(audioData.name, playTime);
			RefreshView();
		}
	}

	private void OnDisable()
	{
		Base.StartVoicePreview -= StartPreview;

		//탭이 바뀌거나 씬이 닫히면 재생 중지 (화면은 다시 켜질 때 갱신)
		if (itemState != ItemState.NONE)
		{
			StopAudio();
			itemState = ItemState.NONE;
			startTime = 0;
			isPreview = false;
		}
	}

	private void Update()
	{
		// The end of a clip without replay is handled by Item_Play; with replay it starts again here.
		if (itemState == ItemState.PLAY && isRePlay && currentTime >= playTime)
		{
			Play(0);
		}
	}

	public void SetValue(CharacterList _who, ItemType _itemType, int _index, Voice _voice)
	{
		who = _who;
		itemType = _itemType;
		voice = _voice;
		// listAudioData holds BOOK then SONG, while ItemType starts with NONE.
		audioData = Singleton<GetXmlData>.Instance.listAudioData[(int)itemType - 1][_index];
		audioId = string.Format("{0}_{1}_{2}", who, itemType, audioData.index);
		gameObject.name = audioId;

		//클립을 붙이고 길이를 읽는다
		playTime = 0;
		if (AudioController.GetAudioItem(audioId) != null)
		{
			Singleton<BaseSingleton>.Instance.ControlAttachAudioItem(audioId, SettingSoundType.VOICE.ToString(), true);
			AudioClip clip = AudioController.GetAudioItem(audioId).subItems[0].Clip;
			if (clip != null)
			{
				playTime = clip.length;
			}
		}

		itemNone.itemData = this;
		itemPlay.itemData = this;
		itemNone.SetValue(audioData.name, playTime);
		itemPlay.SetValue(audioData.name, playTime);

		RefreshView();
	}

	public bool isPlaying()
	{
		// A clip that ran to its end counts as playing until Item_Play handles the end; one stopped
		// by anything else does not.
		return itemState == ItemState.PLAY && (currentTime >= playTime || AudioController.IsPlaying(audioId));
	}

	//재생 위치(초). 재생 중 설정하면 탐색, 멈춰 있으면 다음 시작 위치.
	public float currentTime
	{
		get
		{
			if (itemState != ItemState.PLAY)
			{
				return startTime;
			}
			return Mathf.Clamp(Time.time - clockStart, 0, playTime);
		}
		set
		{
			if (itemState != ItemState.PLAY)
			{
				startTime = value;
				return;
			}
			value = Mathf.Clamp(value, 0, playTime);
			clockStart = Time.time - value;
			if (audioObject != null && AudioController.IsPlaying(audioId))
			{
				audioObject.audioTime = value;
			}
		}
	}

	public void ChangeItemState(ItemState _state)
	{
		switch (_state)
		{
		case ItemState.PLAY:
			if (itemState == ItemState.PLAY)
			{
				return;
			}
			// Not bought: the play button offers the purchase.
			if (!IsBuy() && !isPreview)
			{
				OpenPopupBuy();
				return;
			}
			Play(startTime < playTime ? startTime : 0);
			break;

		case ItemState.NPLAY:
			//일시정지: 멈춘 위치에서 다시 시작
			if (itemState == ItemState.PLAY)
			{
				startTime = currentTime;
			}
			StopAudio();
			itemState = ItemState.NPLAY;
			break;

		case ItemState.NONE:
			StopAudio();
			itemState = ItemState.NONE;
			startTime = 0;
			isPreview = false;
			itemPlay.SetValue(audioData.name, playTime);
			break;
		}

		RefreshView();
	}

	//재생/일시정지 버튼 (Item_Play 쪽)
	public void OnClickBtPlay()
	{
		if (isPlaying())
		{
			ChangeItemState(ItemState.NPLAY);
		}
		else
		{
			ChangeItemState(ItemState.PLAY);
		}
	}

	//미리듣기 버튼 (Item_None 쪽): 광고를 보면 한 번 들을 수 있다.
	public void OnClickBtPreview()
	{
		voice.popupManager.OpenPopup(voice.popupManager.popupIsWatchVideoObj, CallbackWatchVideo, audioData.name, false, voice);
	}

	private void CallbackWatchVideo(PopupRespond respond, object obj)
	{
		if (respond == PopupRespond.YES)
		{
			// Base raises StartVoicePreview after the ad rewards; the item with this id answers.
			Singleton<BaseSingleton>.Instance.videoType = VideoType.VOICEPREVIEW;
			Singleton<BaseSingleton>.Instance.audioIdForPreview = audioId;
			Singleton<TGSDKManager>.Instance.ShowVideoAd();
		}
	}

	private void StartPreview()
	{
		if (Singleton<BaseSingleton>.Instance.audioIdForPreview != audioId)
		{
			return;
		}
		Singleton<BaseSingleton>.Instance.audioIdForPreview = string.Empty;

		isPreview = true;
		startTime = 0;
		ChangeItemState(ItemState.PLAY);
	}

	private void OpenPopupBuy()
	{
		VoiceItem_SendObject sendObj = GetComponent<VoiceItem_SendObject>();
		if (sendObj == null)
		{
			sendObj = gameObject.AddComponent<VoiceItem_SendObject>();
		}
		sendObj.audioData = audioData;
		sendObj.who = who;

		voice.popupManager.OpenPopup(voice.popupManager.popupIsBuyAudioItemObj, CallbackBuy, sendObj, false, voice);
	}

	//YES 이고 돈이 충분하면 구매: 가격 차감, 멤버쉽 포인트 추가, 구매 기록 후 재생
	private void CallbackBuy(PopupRespond respond, object obj)
	{
		if (respond != PopupRespond.YES || !Singleton<BaseSingleton>.Instance.IsEnoughMoney(audioData.price))
		{
			return;
		}

		Singleton<SaveData>.Instance.money -= audioData.price;
		Singleton<SaveData>.Instance.membershipPoint += audioData.membershipPoint;
		Singleton<SaveData>.Instance.characterdata[who].AddListAudioData(itemType, audioData.index);

		ChangeItemState(ItemState.PLAY);
	}

	private bool IsBuy()
	{
		CharacterType characterData = Singleton<SaveData>.Instance.characterdata[who];
		List<int> list = itemType == ItemType.BOOK ? characterData.listBook : characterData.listSong;
		return list.Contains(audioData.index);
	}

	//_from 초부터 재생. 다른 음성은 멈춘다 (그 아이템은 Item_Play 가 NPLAY 로 바꾼다).
	private void Play(float _from)
	{
		BaseSingleton baseSingleton = Singleton<BaseSingleton>.Instance;
		baseSingleton.StopAudioCategory(SettingSoundType.VOICE);
		baseSingleton.SoundPlay(audioId, SettingSoundType.VOICE);

		audioObject = AudioController.GetPlayingAudioObjectsInCategory(SettingSoundType.VOICE.ToString()).Find(o => o.audioID == audioId);
		if (audioObject == null || playTime <= 0)
		{
			Debug.LogWarning("ItemData: no clip for " + audioId);
			StopAudio();
			return;
		}

		audioObject.audioTime = _from;
		clockStart = Time.time - _from;
		itemState = ItemState.PLAY;

		//자막 (Xml/{lang}/Voice/SubTitle/{audioId}, 파일이 없으면 자막 없음)
		if (subTitles == null)
		{
			string path = string.Format("Xml/{0}/Voice/SubTitle/{1}", baseSingleton.mLang, audioId);
			subTitles = Resources.Load<TextAsset>(path) != null ? XmlParser.Read<SubTitleInfo>(path, false) : new List<SubTitleInfo>();
		}
		Singleton<DV_VoiceSubTitle>.Instance.SetSubTitle(this, subTitles);
	}

	private void StopAudio()
	{
		if (AudioController.IsPlaying(audioId))
		{
			AudioController.Stop(audioId);
		}
		audioObject = null;
	}

	//구매했거나 재생 중(미리듣기)이면 Item_Play, 아니면 Item_None
	private void RefreshView()
	{
		bool showPlay = itemState != ItemState.NONE || IsBuy();
		itemPlay.gameObject.SetActive(showPlay);
		itemNone.gameObject.SetActive(!showPlay);
	}
}
