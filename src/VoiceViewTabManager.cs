using UnityEngine;

//음성뷰의 탭 관리자: 고른 탭(BOOK / SONG)의 리스트만 보여준다.
public class VoiceViewTabManager : MonoBehaviour
{
	//VoiceTabView 순서 (BOOK, SONG)
	public VoiceViewManager[] voiceViewManagers;

	public void ChangeTabViewState(VoiceTabView _voiceTabView)
	{
		for (int i = 0; i < voiceViewManagers.Length; i++)
		{
			voiceViewManagers[i].gameObject.SetActive(i == (int)_voiceTabView);
		}
	}
}
