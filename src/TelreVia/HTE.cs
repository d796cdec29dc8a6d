using System;
using System.Collections;
using System.Collections.Generic;
using Split_Unicode;
using UnityEngine;

namespace TelreVia
{
	public class HTE : MonoBehaviour
	{
		#region Static_Func
		protected static float MIN_DELAY = 0.001f;
		protected static int MIN_MOVE_CHAR = 1;
        
		/// < 자음, 모음 => 한글로 조합
        public static char Combine_Symbols(char consonant, char vowel)
        {
			return UTF8.Combine_Symbols (consonant, vowel);
        }

		/// < 자음, 모음, 받침 => 한글로 조합
		public static char Combine_Symbols(char consonant, char vowel, char final_consonant)
		{
			return UTF8.Combine_Symbols (consonant, vowel, final_consonant);
		}

		/// <초성, 중성, 종성으로 짜여있는 배열 => 한글로 조합
		public static char Combine_Symbols(char[] symbols)
		{
			return UTF8.Combine_Symbols (symbols);
		}

		/// <초성, 중성, 종성으로 짜여있는 리스트 => 문자열로 조합
		public static string Combine_String(List<CHARACTER> list_symbols)
		{
			List<char> list_str = UTF8.Combine_String (list_symbols);
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			foreach (char c in list_str) {
				sb.Append (c.ToString ());
			}
			return sb.ToString ();
		}
		#endregion

        //델리게이트 선언
        public delegate void Event_Change_String(string s);
        /// <대상 오브젝트 함수의 델리게이트에 연결
        protected Event_Change_String targetFunction;
        /// <최종 출력될 문장
        private System.Text.StringBuilder outputStr;
        /// <문장 분할된 리스트
        private List<CHARACTER> splitList;

        /// < 출력될 원본 문장
        public string originString = "이곳에 원본 문자열을 넣으세요.\n해당 문자열이 타이핑됩니다.\nDelay: 타이핑 되는 간격\nMoveChar: 한번에 타이핑 되는 글자 수\nTarget: 변경의 대상이 되는 string";
        /// <타이핑 되는 간격
		[Range(0.001f, 10)]
        public float delay = 0.05f;
        /// <한번에 타이핑 되는 글자 수
		[Range(1, 100)]
        public int moveChar = HTE.MIN_MOVE_CHAR;

		#region Set_Func
		/// <원본 문자열 바꾸기
        public void Set_String(string str)
        {
            this.originString = str;
        }

		/// <원본 문자열 추가하기
		public void Add_String(string str)
		{
			this.originString += str;
		}

        /// < 타이핑 간격 수정
        public void Set_Delay(float delay)
        {
			// Only the lower bound matters; the upper bound is float.MaxValue, so the Range
			// attribute's limit of 10 applies only in the Inspector.
			this.delay = Mathf.Clamp(delay, MIN_DELAY, float.MaxValue);
        }

        /// < 타이핑 글자 수 수정
        public void Set_MoveChar(int moveChar)
        {
			// Values below 1 would make every letter fire a callback anyway, so 1 is the floor.
			this.moveChar = Mathf.Clamp (moveChar, MIN_MOVE_CHAR, int.MaxValue);
        }
		#endregion
        
        #region Wrapper_Func
        // < 타이핑 함수 (외부에서 호출시)
        public void Begin(Event_Change_String target, string origin_str, float delay, int moveChar)
        {
            Set_Callback(target);
            Begin_Typing(origin_str, delay, moveChar);
        }

        // < Inspector에서 입력한 대로 타이핑 (씬 전환시 StartCoroutine이 리셋되면서 함수가 전부 초기화됨, 그래서 Enable로 재시작해야된다...)
        public void Begin_Typing()
        {
			Begin_Typing (this.originString, this.delay, this.moveChar);
        }
        #endregion

        #region 보조 함수
        /// <델리게이트 연결
        public void Set_Callback(Event_Change_String target)
        {
            this.targetFunction = target;   //대리자에 타겟 연결
        }

		public void Add_Callback(Event_Change_String target)
		{
			// Add and Remove use multicast delegates; Set_Callback replaces all previous targets.
			this.targetFunction += target;   //대리자에 타겟 연결
		}

		public void Remove_Callback(Event_Change_String target)
		{
			this.targetFunction -= target;   //대리자에서 타겟 연결해제
		}
        #endregion
        #region 파이프 핵심 함수
        /// <타이핑 중, 다른 string 파라미터로 다시 타이핑 할 수 있음
        protected void Begin_Typing(string str, float delay, int moveChar)
        {
            // Null or empty input leaves any typing already in progress running.
            if (str == null || str == string.Empty)
            {
                return;
            }
            //코루틴 초기화
            StopAllCoroutines();

            //값 넣기
            Set_String(str);
            Set_Delay(delay);
            Set_MoveChar(moveChar);

            //작동 시작
            outputStr = new System.Text.StringBuilder();
            // The list is rebuilt from str on every call, so editing originString mid-typing has
            // no effect until the next Begin_Typing.
            splitList = UTF8.Split_String(str);
			StartCoroutine(Typing_Process());
        }

        private IEnumerator Typing_Process()
        {
            int count = 0;
            // Each CHARACTER adds one output slot that is overwritten in place by each successive
            // letter form, so a syllable appears to build up piece by piece in a single position.
            foreach (CHARACTER data in splitList)
            {
				char last_c = ' ';
				outputStr.Append(last_c);
				foreach (char letter in data.letter) 
				{
					// Only the last char is replaced, so earlier finished syllables are never
					// touched even if they contain the same char as last_c.
					outputStr.Replace(last_c, letter, outputStr.Length - 1, 1);
					last_c = letter;
					// count carries over across syllables, so with moveChar 3 one callback may
					// land mid-syllable; it resets only when a callback fires.
					if (++count >= moveChar) 
					{
						count = 0;
						targetFunction(outputStr.ToString ());
						yield return new WaitForSeconds (delay);
					}
				}
            }
            // Final flush so the finished text is always delivered even when the letter count is
            // not a multiple of moveChar; targetFunction must be set before typing starts, or this
            // throws.
            targetFunction(outputStr.ToString());
        }
        #endregion
	}
}
