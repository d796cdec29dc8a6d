// Stand-in for the BecomeSDK coupon server: issues a new user id per request and hands out the coupon rewards a test recorded.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class CouponServer
{
    static readonly Dictionary<string, List<int>> rewards = new Dictionary<string, List<int>>();

    // Answers <prefix>reward (form field id) with the rewards waiting for that user, any other URL with a new id.
    public static void Register(string urlPrefix)
    {
        rewards.Clear();
        WWW.RegisterServer(urlPrefix, Answer);
    }

    public static void RecordReward(string userId, int amount)
    {
        if (!rewards.ContainsKey(userId))
        {
            rewards[userId] = new List<int>();
        }
        rewards[userId].Add(amount);
    }

    static string Answer(WWW www)
    {
        if (www.url.EndsWith("reward"))
        {
            string id = StandInServers.Field(www, "id") ?? "";
            List<int> waiting;
            if (!rewards.Remove(id, out waiting))
            {
                waiting = new List<int>();
            }
            return JsonSerializer.Serialize(new { state = "0", rewards = waiting });
        }
        return JsonSerializer.Serialize(new { id = Guid.NewGuid().ToString("N").Substring(0, 12), state = "0" });
    }
}
