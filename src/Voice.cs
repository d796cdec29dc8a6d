using UnityEngine;

public class Voice : BCScene {
	// 누구
	public CharacterList who;
	
	public VoiceCharacterManager character;
	
	// 팝업 관리자
	public PopupManager_Voice popupManager;
	
	// Use this for initialization
	private void Start () {
		// who must be read before SetValue, which picks images and eye position from it.
		who = Singleton<SaveData>.Instance.who;
		
		character.SetValue( who );

		//bgm 재생
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_sleep", SettingSoundType.BGM);
	}
	
	// Update is called once per frame
	private void Update () {
	}

	//액티브 될 시에 불리는 Event 함수
	private void OnEnable()
	{
		//잠자기 모드로 안변하도록 설정
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Undoes OnEnable: voice playback stops and the device may sleep again.
	/// </summary>
	private void OnDisable()
	{
		//보이스 재생 중지
		AudioController.StopCategory(SettingSoundType.VOICE.ToString());

		//잠자기모드 리셋
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
}
