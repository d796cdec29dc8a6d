using UnityEngine;

//Box 상태
public class VoiceBoxManager : MonoBehaviour {
	//box 상태
	private BoxState boxState;

	//음성뷰의 탭뷰 관리자
	public VoiceViewTabManager voiceViewTabManager;

	//box 상태가 바뀔 때마다 active 처리할 obj
	public GameObject[] boxViewObj;
	
	//--------------------------------------------------  Function  ------------------------------------------------------]

	// Use this for initialization
	void Start () {
		// Shows the view for boxState's starting value, the first BoxState member.
		ChangeView();
	}

	//notebook' bt 클릭
	public void OnClickBtBook()
	{
		ToVoiceView(VoiceTabView.BOOK);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}
	
	//sleep song bt 클릭
	public void OnClickBtSong()
	{
		ToVoiceView(VoiceTabView.SONG);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	//음성 재생 리스트 뷰를 보여준다.
	private void ToVoiceView(VoiceTabView _voiceTabView)
	{
		// State is set first because ChangeView picks the object to show by boxState.
		boxState = BoxState.VOICEVIEW;
		voiceViewTabManager.ChangeTabViewState(_voiceTabView);
		ChangeView();
	}

	//상태에 따라서 view를 변경해준다.
	private void ChangeView()
	{
		// Every object is hidden, then only one is shown. The order of boxViewObj must follow
		// BoxState values, and a value past its end throws.
		for(int i = 0; i < boxViewObj.Length; i++)
		{
			if( boxViewObj[i].activeSelf)
			{
				boxViewObj[i].SetActive(false);
			}
		}
		boxViewObj[(int)boxState].SetActive(true);
	}
}
