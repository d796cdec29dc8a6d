using System;
using System.Reflection;
using UnityEngine;

namespace TelreVia
{
	[Serializable]
	public class Inspector_Data
	{
	    //팝업 선택 수정용
		///팝업으로 선택된 데이터의 인덱스
		public int popupIndex = 0;
		///팝업으로 선택된 데이터의 문자열
		public string popupStr = null;
		///팝업으로 선택된 데이터가 있는 인스턴스
		public Component popupTarget = null;
		/// <값을 수정할 대상의 Property (있으면 attach)
        public PropertyInfo targetPinfo = null;
		/// <값을 수정할 대상의 Field (있으면 attach)
        public FieldInfo targetFinfo = null;
	}

    public class HTE_forInspector : HTE
    {
        /// <Awake시 바로 Typing 시작 여부
        public bool isPlayOnAwake = true;
		
		[SerializeField, HideInInspector]
		public Inspector_Data data = new Inspector_Data();

        #region MonoBehaviour 함수
        /// <summary>
        /// Init must run before Begin_Typing so the callback is attached and the target member is
        /// resolved before the first letter is sent.
        /// </summary>
        private void Awake()
        {    
            Init();
            if (isPlayOnAwake)
            {
                Begin_Typing(this.originString, this.delay, this.moveChar);
            }
        }
        #endregion


        #region 파이프 로직
		/// <초기화
		private void Init()
		{
			Exception_Check();
			this.Set_Callback(this.Change_Target_String);
			Calc_Target_String();
		}

		/// <예외 처리
		private void Exception_Check()
		{
			// Inspector values may bypass the Range attributes, so the same floors as Set_Delay
			// and Set_MoveChar are applied here.
			if (delay < MIN_DELAY)
				delay = MIN_DELAY;
			if (moveChar < MIN_MOVE_CHAR)
				moveChar = MIN_MOVE_CHAR;
		}

		/// < TargetFunction에 의한 대상 문자열 변경
		private void Change_Target_String(string str)
		{
		    // Without a chosen target, typing still runs but its output is dropped.
		    if (data.popupTarget == null)
		        return;

			// If both a property and a field match the name, both are written; read-only
			// properties are skipped.
			if (data.targetPinfo != null && data.targetPinfo.CanWrite) 
			{
				data.targetPinfo.SetValue (data.popupTarget, str, null);
			}
			if (data.targetFinfo != null)
			{
				data.targetFinfo.SetValue (data.popupTarget, str);
			}
		}

		/// <값을 수정할 대상 탐색
		private void Calc_Target_String()
		{
			// Lookup happens once at Awake; an already cached PropertyInfo or FieldInfo is kept
			// and not looked up again.
			if (data.popupIndex >= 0 && data.popupStr != null && data.popupTarget != null)
			{
				Type t = data.popupTarget.GetType ();

				//프로퍼티 어트치
				if (data.targetPinfo == null) 
				{
					// GetProperty and GetField return null when no public member of that name
					// exists, and Change_Target_String then skips it.
					data.targetPinfo = t.GetProperty (data.popupStr);
				}

				//필드 어트치
				if (data.targetFinfo == null) 
				{
					data.targetFinfo = t.GetField (data.popupStr);
				}
			}
		}
		#endregion
	}
}
