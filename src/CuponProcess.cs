/*
 * Looks up the coupon user ID, asking for one if none is stored and waiting up to 10 seconds, then
 * saves it and posts it to the reward endpoint. It adds up the returned rewards, credits them to
 * the saved money and raises EventGetCuponReward. Any failure along the way ends the coroutine
 * with nothing paid out.
 */
using UnityEngine;
using System;
using System.Collections;
using BecomeSDK;

/// <summary>
/// 쿠폰: 처음 실행시 쿠폰 사용자 ID 를 받아 저장하고, 그 사용자에게 쌓인 쿠폰 보상을 지급한다.
/// </summary>
public class CuponProcess : Singleton<CuponProcess>
{
	public static event Action EventGetCuponReward;

	public IEnumerator JoinVerification()
	{
		CouponID couponID = Singleton<CouponID>.Instance;
		if (string.IsNullOrEmpty(couponID.UserID))
		{
			bool isDone = false;
			couponID.getUserID(() => isDone = true);
			// The deadline runs on Time.time, so it pauses while timeScale is 0. If the callback
			// never fires, the empty ID check below ends the coroutine.
			float limitTime = Time.time + 10f;
			while (!isDone && Time.time < limitTime)
			{
				yield return null;
			}
		}

		if (string.IsNullOrEmpty(couponID.UserID))
		{
			yield break;
		}
		Singleton<SaveData>.Instance.userId = couponID.UserID;

		// 쌓인 쿠폰 보상
		WWWForm form = new WWWForm();
		form.AddField("id", couponID.UserID);
		WWW www = new WWW(HttpConnect.baseUrl + "reward", form);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("CuponProcess reward error : " + www.error);
			yield break;
		}

		MelviRia.JSONObject json = new MelviRia.JSONObject(www.text);
		long reward = 0;
		// Each entry's number is cast to long, which drops any fraction. Entries 100 and 50.7 give
		// 150.
		foreach (MelviRia.JSONObject amount in json.GetField("rewards").list)
		{
			reward += (long)amount.n;
		}
		// A total of zero or less leaves money alone and raises no event.
		if (reward > 0)
		{
			Singleton<SaveData>.Instance.money += reward;
			if (EventGetCuponReward != null)
			{
				EventGetCuponReward();
			}
		}
	}
}
