/*
 * On Awake, builds Hangul with HTE's static helpers and logs it: first two single syllables from
 * initial, medial and final letters, then a five-entry CHARACTER list joined into one string.
 */
using UnityEngine;
using Split_Unicode;
using System.Collections.Generic;

namespace TelreVia
{
	public class HTE_CombineSample : MonoBehaviour
	{
	    public void Awake()
	    {
			//한글 조합 예제 (초성, 중성, 종성)
			char c = HTE.Combine_Symbols ('ㅎ', 'ㅏ', 'ㄴ');
			char c2 = HTE.Combine_Symbols ('ㄱ', 'ㅡ', 'ㄹ');
			Debug.Log (c.ToString () + c2.ToString ());

			//한글(겹자음,종성처리된 데이터) + 초/중/종 => 문자열로 조합
			List<CHARACTER> list = new List<CHARACTER> (5);
			list.Add (new CHARACTER ('ㅎ', 'ㅏ', 'ㄴ'));
			list.Add (new CHARACTER ('ㄱ', 'ㅡ', 'ㄹ'));
			list.Add (new CHARACTER ('ㅎ', 'ㅏ', 'ㅂ'));
			list.Add (new CHARACTER ('ㅊ', 'ㅣ'));
			list.Add (new CHARACTER ('ㄱ', 'ㅣ'));
			string str = HTE.Combine_String (list);
			Debug.Log (str);
	    }

	}
}
