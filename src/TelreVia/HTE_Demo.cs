/*
 * Cycles through five sample strings on an HTE typer added at startup, and writes the typed text
 * into this object's GUIText through CallbackFunc. Each OnGUI call draws the state label,
 * Restart/Prev/Next buttons and sliders for delay and letters per step, and pushes the slider
 * values into the typer.
 */
using UnityEngine;

namespace TelreVia
{
	public class HTE_Demo : MonoBehaviour
	{
		#region Local_Field
		private HTE hte;

		//n : strs[n-1]를 출력함
		private int state = 1;
		private float delay = 0.05f;
		private int moveChar = 1;

		private string[] strs = new string[] 
		{
			"첫번째 문자열\nNext/Prev 버튼을 누르면 다른 문자열을 확인할 수 있습니다.\nDelay: 타이핑 되는 간격\nMoveChar: 한번에 타이핑 되는 글자 수",
			"두번째 문자열\n개\n행\n문\n자\n포\n함",
			"세번째 문자열\n한자(漢字)로 이루어진 문어체(文語體) 문장의 통칭.\n중국에서의 한문은 당시(唐詩)나 송사(宋詞) 혹은 원곡(元曲),\n명청소설(明清小說) 등과 대비되어, 한(漢)나라의 문(文)이라는 뜻으로 쓰여왔다.\n그러나 주변국들, 특히 우리나라나 일본은 이러한 구별을 하지 않고\n한자어로 된 문장을 모두 한문이라 써왔던 것이다.\n한편, 보다 범위를 국한시켜 한시(漢詩)에 대립되는 개념으로 한문이 쓰이기도 한다.\n이때는 산문(散文)으로서 운문(韻文)과 상대적인 의미를 가지게 된다.\n[네이버 지식백과] 한문 [漢文] (국어국문학자료사전, 1998, 한국사전연구사)",
			"네번째 문자열\n12345678909876543210\n　！＇，．／：；？＾＿｀｜￣、。·‥…¨〃―∥＼∼´～ˇ˘˝˚˙¸˛¡¿ː\n＂（）［］｛｝‘’“”〔〕〈〉《》「」『』【】\n＋－＜＝＞±×÷≠≤≥∞∴♂♀∠⊥⌒∂∇≡≒≪≫√∽∝∵∫∬∈∋⊆⊇⊂⊃∪∩∧∨￢⇒⇔∀∃∮∑∏\n＄％￦Ｆ′″℃Å￠￡￥¤℉‰€㎕㎖㎗ℓ㎘㏄㎣㎤㎥㎦㎙㎚㎛㎜㎝㎞㎟㎠㎡㎢㏊㎍㎎㎏㏏㎈㎉㏈\n㎧㎨㎰㎱㎲㎳㎴㎵㎶㎷㎸㎹㎀㎁㎂㎃㎄㎺㎻㎼㎽㎾㎿㎐㎑㎒㎓㎔Ω㏀㏁\n㎊㎋㎌㏖㏅㎭㎮㎯㏛㎩㎪㎫㎬㏝㏐㏓㏃㏉㏜㏆\n＃＆＊＠§※☆★○●◎◇◆□■△▲▽▼\n→←↑↓↔〓◁◀▷▶♤♠♡♥♧♣⊙◈▣◐◑▒▤▥▨▧▦▩♨☏☎☜☞\n¶†‡↕↗↙↖↘♭♩♪♬㉿㈜№㏇™㏂㏘℡®ªº\n─│┌┐┘└├┬┤┴┼━┃┏┓┛┗┣┳┫┻╋┠┯┨┷┿┝┰┥┸╂┒┑┚┙┖┕┎┍┞┟┡┢┦┧┩┪┭┮┱┲┵┶┹┺┽┾╀╁╃╄╅╆╇╈╉╊\n",
			"다섯번째 문자열\nOh, say can you see, by the dawn’s early light,\nWhat so proudly we hailed at the twilight’s last gleaming?\nWhose broad stripes and bright stars, through the perilous fight,\nO’er the ramparts we watched, were so gallantly streaming?\nAnd the rockets’red glare, the bombs bursting in air,\nGave proof through the night that our flag was still there.\nOh say, does that star spangled banner yet wave\nO’er the land of the free and the home of the brave?\n[네이버 지식백과] 미국의 국가 (미국 개황, 2009.6, 외교부)\n",
		};
        #endregion

		#region MonoBehaviour 함수
		/// <summary>
		/// Equals the number of entries in strs; Prev and Next wrap state inside 1..STATE_COUNT.
		/// </summary>
		private static int STATE_COUNT = 5;
		
		public void Awake()
		{
			// The typer is created here so Begin can start state 1 (strs[0]) at once, which also
			// links CallbackFunc as its callback.
			hte = gameObject.AddComponent<HTE> ();
			Begin ();
		}

        #region TargetFunc 이벤트
		/// <출력될 객체와 연결된 함수
		public void CallbackFunc(string target)
		{
			// Needs a GUIText on this GameObject; HTE calls it with all text typed so far after
			// every moveChar letters and once more at the end.
			GetComponent<GUIText>().text = target;
		}
        #endregion

		///테스트 선택용
		public void OnGUI()
		{
			GUILayout.Space (10);

			//상태 출력
			GUILayout.Label (string.Format ("    {0} / {1}", state, STATE_COUNT), GUILayout.Width (100));

			//버튼
			if (GUILayout.Button ("Restart")) 
			{
				Begin ();
			}
			if (GUILayout.Button ("Prev")) 
			{
				OnPrevBtn();
			}
			if (GUILayout.Button ("Next")) 
			{
				OnNextBtn();
			}

			//딜레이 슬라이스
			GUILayout.Label ("Delay : " + delay.ToString ("F2"));
			// Values come from a 0.01 to 2 range, above HTE's MIN_DELAY floor; the running
			// Typing_Process reads the delay field at each wait, so a change takes effect on the
			// next step.
			delay = GUILayout.HorizontalSlider (delay, 0.01f, 2);
			hte.Set_Delay (delay);
			//moveChar 슬라이스
			GUILayout.Label ("MoveChar : " + moveChar.ToString ());
			// The cast truncates the float, e.g. 3.7 becomes 3, so 10 is reached only at the
			// slider's right end.
			moveChar = (int)GUILayout.HorizontalSlider (moveChar, 1, 10, GUILayout.Width (100));
			hte.Set_MoveChar(moveChar);
		}

		/// <테스트 시작
		private void Begin ()
		{
			switch (state) 
			{
				case 1:
					hte.Begin (CallbackFunc, strs [0], delay, moveChar);
					break;
				case 2:
					hte.Begin(CallbackFunc, strs[1], delay, moveChar);
					break;
				// States 3 and 5 set the fields and call the parameterless Begin_Typing, which
				// keeps whatever callback was linked before; state starts at 1, so Awake's Begin
				// has already linked CallbackFunc.
				case 3:
					hte.Set_String (strs[2]);
					hte.Set_Delay (delay);
					hte.Set_MoveChar (moveChar);
					hte.Begin_Typing ();
					break;
				case 4:
					hte.Begin(CallbackFunc, strs[3], delay, moveChar);
					break;
				case 5:
					hte.Set_String (strs [4]);
					hte.Set_Delay (delay);
					hte.Set_MoveChar (moveChar);
					hte.Begin_Typing ();
					break;
			}
		}

		/// <Prev 버튼 클릭
		private void OnPrevBtn ()
		{
			// From 1 the decrement gives 0, which wraps to 5.
			if (--state < 1)
				state = STATE_COUNT;
			Begin();
		}

		/// <Next 버튼 클릭
		private void OnNextBtn ()
		{
			// From 5 the increment gives 6, which wraps to 1.
			if (++state > STATE_COUNT)
				state = 1;
			Begin();
		}
        #endregion
	}
}
