using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the chosen character and loops an eyelid blink over it until the object is disabled.
/// </summary>
public class VoiceCharacterManager : MonoBehaviour {
	//캐릭터 상태
	enum VoiceCharacterState {OPEN, HALF, CLOSE};

	//현재 캐릭터
	private CharacterList who;

	//배경 이미지
	public UI2DSprite imageBg;
	//눈꺼풀 이미지
	public UI2DSprite imageEye;
	//반짝이는 이미지
	public UI2DSprite imageTwinkle;

	//캐릭터 눈꺼풀 이미지 배열
	private string[] imageName = new string[3];

	//각 케릭터별 눈의 위치
	private Vector2[] eyePos = new Vector2[]{new Vector2(0f, 0f), //null
											 new Vector2(87f, -340.2f), //사비
											 new Vector2(126f, -385.1f), //엘떼
											 new Vector2(77f, -361.2f), //레오
											 new Vector2(159f, -420f), //노아
											 new Vector2(74f, -318f) //루루
											};

	//캐릭터 상태(처음은 닫힘상태로)
	private VoiceCharacterState characterState = VoiceCharacterState.CLOSE;

	//--------------------------------------------------  Function  ------------------------------------------------------]

	public void SetValue(CharacterList _who)
	{
		who = _who;

		//반짝이는 이미지 설정
		Sprite _twinkle = Singleton<BaseSingleton>.Instance.GetImageFromBundle( "sleep_full_all" );
		if( _twinkle != null )
		{
			imageTwinkle.sprite2D = _twinkle;
		}
					

		//캐릭터 이미지의 이름을 변수에 저장
		imageName[(int)VoiceCharacterState.OPEN] = string.Format("sleep_full_{0}", (int)who);
		// The OPEN name is the whole character picture used as background. HALF and CLOSE name
		// eyelid overlays drawn on top of it.
		imageName[(int)VoiceCharacterState.HALF] = string.Format("sleep{0}_eye2", (int)who);
		imageName[(int)VoiceCharacterState.CLOSE] = string.Format("sleep{0}_eye3", (int)who);

		//캐릭터의 눈 위치 변경
		imageEye.transform.localPosition = eyePos[(int)who];

		//짠 캐릭터
		Sprite _characterFullSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle( imageName[(int)VoiceCharacterState.OPEN]);
		if( _characterFullSprite != null)
		{
			imageBg.sprite2D = _characterFullSprite;
		}

		//눈감은 캐럭터
		Sprite _characterHalfSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle( imageName[(int)VoiceCharacterState.HALF]);
		if( _characterHalfSprite != null)
		{
			imageEye.sprite2D = _characterHalfSprite;
		}
		// Sizes the eyelid widget to the sprite just set, so it must run after that assignment.
		imageEye.MakePixelPerfect();

		//애니메이션 시작 (눈 깜빡이는)
		StartAni();
	}

	//상태 변경
	private void ChangeState(VoiceCharacterState _changeState)
	{
		// Repeated calls with the same state do nothing. The initial CLOSE state makes the first
		// OPEN call hide the overlay.
		if( characterState != _changeState)
		{
			characterState = _changeState;
			switch(characterState)
			{
			// The open eye is the background itself, so the overlay only needs hiding.
			case VoiceCharacterState.OPEN :
				//완전히 열린 눈은 가려진 이미지를 덃기위해
				if( imageEye.gameObject.activeSelf)
				{
					imageEye.gameObject.SetActive(false);
				}
				break;
			case VoiceCharacterState.HALF :
			case VoiceCharacterState.CLOSE :
				//닫힌 눈 or 반쯤 열린 눈 보여주기
				Sprite _characterSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle( imageName[(int)characterState]);
				if( _characterSprite != null)
				{
					imageEye.sprite2D = _characterSprite;
				}

				if( !imageEye.gameObject.activeSelf)	
				{
					imageEye.gameObject.SetActive(true);
				}
				break;
			}
		}
	}

	//시작(눈 깜빡거리기)
	private void StartAni()
	{
		// Each blink ends by starting a fresh coroutine, so the blinking keeps going without a
		// loop.
		StartCoroutine( TwikleEye() );
	}

	//눈 깜빡거림 실제 구현
	private IEnumerator TwikleEye()
	{
		ChangeState( VoiceCharacterState.OPEN );
		// One blink takes 0.11 + 0.11 + 0.22 + 0.11 + 0.11 = 0.66 seconds before the random pause.
		yield return new WaitForSeconds(0.11f);

		ChangeState( VoiceCharacterState.HALF );
		yield return new WaitForSeconds(0.11f);

		ChangeState( VoiceCharacterState.CLOSE );
		yield return new WaitForSeconds(0.22f);

		ChangeState( VoiceCharacterState.HALF );
		yield return new WaitForSeconds(0.11f);
			
		ChangeState( VoiceCharacterState.OPEN );
		yield return new WaitForSeconds(0.11f);
		
		//다음 깜빡거림 까지 기다리는 시간
		yield return new WaitForSeconds(GetRandomSeconds());

		
		StartAni();
	}

	//다음 깜빡거림 까지 얼마나 기다려야하는지 반환해주는 함수
	//affects : 다음 실행까지의 기다려야하는 시간(float)
	private float GetRandomSeconds()
	{
		// The pause is a float between 0.3 and 4 seconds, so the eye never stays open long.
		return Random.Range(0.3f, 4f);
	}
}
