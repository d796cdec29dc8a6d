using UnityEngine;
using System.Collections;
using BecomeSDK;

public class TimeManager : Singleton<TimeManager>
{
	private bool mIsBackground = false;
	private bool mIsSuccess = false;
	
	public bool isSuccess { get {return mIsSuccess; }}

	/// <summary>
	/// 서버시간 얻기
	/// </summary>
	public void startGetServerTime()
	{
		StartCoroutine(getServerTime());
	}

	/// <summary>
	/// 오늘 날짜 얻기
	/// </summary>
	public System.DateTime Date
	{
		get
		{
			// Midnight of the current server-derived day.
			System.DateTime today = Now;
			return new System.DateTime(today.Year, today.Month, today.Day);
		}
	}

	/// <summary>
	/// 현재 서버시간 얻기
	/// </summary>
	public System.DateTime Now
	{
		get
		{
			// Server time plus local time elapsed since the sync. Before any sync both fields are
			// DateTime.MinValue, so this returns local time.
			return mServerTime.Add(System.DateTime.Now.Subtract(mLocalTime));
		}
	}

	/// <summary>
	/// 서버 시간 기록
	/// </summary>
	System.DateTime mServerTime;
	
	/// <summary>
	/// 로컬 시간 기록
	/// </summary>
	System.DateTime mLocalTime;
	
	/// <summary>
	/// 일시정지시 호출
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	void OnApplicationPause(bool pause)
	{
		if (pause)
			{
				mIsBackground = true;
				// Cleared on pause, so isSuccess reads false until the resume sync finishes.
				mIsSuccess = false;
			}
			else
			{
				if (mIsBackground) StartCoroutine(getServerTime());
				mIsBackground = false;
			}
	}
	
	/// <summary>
	/// 서버 타임 얻기
	/// 얻어오는 방식은 http get으로 받아온다.
	/// </summary>
	/// <returns>The server time.</returns>
	private IEnumerator getServerTime()
	{
		WWW www = new WWW(Singleton<BaseSingleton>.Instance.SERVER_TIMECHK_URL);
		while(www.isDone == false)
		{
			yield return 0;
		}
		
		// Request errors retry on the next frame, with no limit or delay.
		if(www.error != null)
		{
			yield return 0;
			StartCoroutine(getServerTime());
		}
		else
		{
			try{
				BecomeSDK.JSONObject json = new BecomeSDK.JSONObject(www.text);
				JSONObject data = json.GetField("data");

				string curRealServerTime = data.GetField("Date").str;
				
				mLocalTime = System.DateTime.Now;
				mServerTime = System.Convert.ToDateTime(curRealServerTime);
				mIsSuccess = true;
				
				yield return 0;
			}
			finally
			{
				// A parse failure leaves mIsSuccess false, so the finally block starts another
				// attempt.
				if(mIsSuccess == false)
				{
					StartCoroutine(getServerTime());
				}
			}
		}
	}
}
