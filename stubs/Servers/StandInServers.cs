// Registers the stand-in servers (time, coupon, billing, asset-bundle CDN) under URL prefixes chosen by the player or a test.
using BecomeSDK;
using UnityEngine;

public static class StandInServers
{
    // Also points BecomeSDK.HttpConnect at the coupon server; the game's own URL settings are set by the caller.
    public static void RegisterAll(string timeUrl, string couponUrl, string billingUrl, string cdnUrl)
    {
        TimeServer.Register(timeUrl);
        CouponServer.Register(couponUrl);
        HttpConnect.baseUrl = couponUrl;
        BillingServer.Register(billingUrl);
        BundleServer.Register(cdnUrl);
    }

    internal static string Field(WWW www, string name)
    {
        return www.form == null ? null : www.form.Field(name);
    }
}
