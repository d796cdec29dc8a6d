/*
 * At startup adds an HTE to this GameObject and types a fixed passage into its GUIText, one letter
 * every 0.05 seconds.
 */
using UnityEngine;

namespace TelreVia
{
	public class HTE_UseToScriptSample : MonoBehaviour
	{
	    //허공에 타자 치는 HTE
		private HTE hte;

	    // Use this for initialization
	    public void Awake()
	    {
			hte = gameObject.AddComponent<HTE>();
	        hte.Begin(CallbackFunc, "한자(漢字)로 이루어진 문어체(文語體) 문장의 통칭.\n중국에서의 한문은 당시(唐詩)나 송사(宋詞) 혹은 원곡(元曲), 명청소설(明清小說) 등과 대비되어,\n한(漢)나라의 문(文)이라는 뜻으로 쓰여왔다.\n그러나 주변국들, 특히 우리나라나 일본은 이러한 구별을 하지 않고\n한자어로 된 문장을 모두 한문이라 써왔던 것이다.\n한편, 보다 범위를 국한시켜 한시(漢詩)에 대립되는 개념으로 한문이 쓰이기도 한다.\n이때는 산문(散文)으로서 운문(韻文)과 상대적인 의미를 가지게 된다.\n[네이버 지식백과] 한문 [漢文] (국어국문학자료사전, 1998, 한국사전연구사)",0.05f,1);
	    }
        

        #region TargetFunc 이벤트
		/// <출력될 객체와 연결된 함수
		public void CallbackFunc(string target)
		{
			// Receives all text typed so far after each step, and once more when the passage is
			// done.
			GetComponent<GUIText>().text = target;
		}
        #endregion
	}
}
