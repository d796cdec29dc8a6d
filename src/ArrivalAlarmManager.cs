using UnityEngine;

/// <summary>
/// 도착 알림: 대사 줄의 내용을 보이고, 닫으면 스토리 박스를 다시 보인다.
/// </summary>
public class ArrivalAlarmManager : MonoBehaviour
{
	public GameObject alarmObj;
	public UILabel labelDetail;

	private StoryManager.CALLBACK callback;

	public void SetValue(string detail, StoryManager.CALLBACK _callback)
	{
		callback = _callback;
		labelDetail.text = detail == null ? string.Empty : detail.Trim();
		if (!alarmObj.activeSelf)
		{
			alarmObj.SetActive(true);
		}
	}

	/// <summary>
	/// 알림을 닫는다. 콜백은 한 번만 부른다.
	/// </summary>
	public void OnClick()
	{
		if (callback == null)
		{
			return;
		}
		StoryManager.CALLBACK _callback = callback;
		callback = null;
		alarmObj.SetActive(false);
		// 박스를 보이고 탭을 받는다
		_callback(true, true, false);
	}
}
