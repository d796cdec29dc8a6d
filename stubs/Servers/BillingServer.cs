// Stand-in for the billing server PaymentWallManager calls (consume, getBillingList, consumeConfirm): only purchases a test recorded exist.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class BillingServer
{
    const string Succeeded = "31000000", Nothing = "30000002";

    // flag as PaymentWallManager.ConsumeStatus: 0 paid, 1 handed out by consume; consumeConfirm removes the purchase.
    class Purchase
    {
        public string refId, productId;
        public int flag;
    }

    static readonly Dictionary<string, List<Purchase>> purchases = new Dictionary<string, List<Purchase>>();
    static int lastRef;

    public static void Register(string urlPrefix)
    {
        purchases.Clear();
        WWW.RegisterServer(urlPrefix, Answer);
    }

    // Records a paid purchase for the user id the game sends (CouponID.UserID); returns its ref.
    public static string RecordPurchase(string userId, string productId)
    {
        Purchase p = new Purchase { refId = "ref" + ++lastRef, productId = productId };
        Of(userId).Add(p);
        return p.refId;
    }

    static List<Purchase> Of(string userId)
    {
        userId = userId ?? "";
        if (!purchases.ContainsKey(userId))
        {
            purchases[userId] = new List<Purchase>();
        }
        return purchases[userId];
    }

    static string Answer(WWW www)
    {
        List<Purchase> list = Of(StandInServers.Field(www, "userId"));
        string call = www.url.Substring(www.url.LastIndexOf('/') + 1);
        switch (call)
        {
            case "consume":
                List<Purchase> paid = list.FindAll(p => p.flag == 0);
                paid.ForEach(p => p.flag = 1);
                return Reply(paid.Count > 0 ? Succeeded : Nothing, paid.Select(p => new { @ref = p.refId, product_id = p.productId }));
            case "getBillingList":
                return Reply(Succeeded, list.Select(p => new { @ref = p.refId, product_id = p.productId, p.flag }));
            case "consumeConfirm":
                string[] refs = JsonSerializer.Deserialize<string[]>(StandInServers.Field(www, "refs") ?? "[]");
                string[] unknown = refs.Where(r => !list.Exists(p => p.refId == r)).ToArray();
                list.RemoveAll(p => refs.Contains(p.refId));
                return Reply(Succeeded, unknown);
            default:
                throw new System.Exception("404 Not Found: " + call);
        }
    }

    static string Reply(string code, object data)
    {
        return JsonSerializer.Serialize(new { code, desc = code == Succeeded ? "success" : "nothing", data });
    }
}
