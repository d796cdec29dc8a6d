// Stand-in for the game's time server (BaseSingleton.SERVER_TIMECHK_URL): answers {"data":{"Date":...}} with this machine's clock.
using System;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class TimeServer
{
    public static void Register(string urlPrefix)
    {
        WWW.RegisterServer(urlPrefix, Answer);
    }

    static string Answer(WWW www)
    {
        string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        return JsonSerializer.Serialize(new { data = new { Date = now } });
    }
}
