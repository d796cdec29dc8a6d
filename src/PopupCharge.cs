using UnityEngine;
using System;

/// <summary>
/// 충전 팝업: 인앱 상품, URL 이벤트, 무료 동영상 줄.
/// </summary>
public class PopupCharge : BCLayer
{
	public static event Action<ChargeEventType> StartUrlEvent;
}
