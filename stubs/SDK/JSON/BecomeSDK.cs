// Stand-in for BecomeSDK: its JSONObject (over System.Text.Json) and HttpConnect, which asks the coupon-ID server for a user id.
using SdkJson;
using UnityEngine;

namespace BecomeSDK
{
    public class JSONObject : JSONNode<JSONObject>
    {
        public JSONObject()
        {
        }

        public JSONObject(string json)
        {
            Parse(json);
        }

        public static JSONObject Create(string json)
        {
            return new JSONObject(json);
        }
    }

    public static class HttpConnect
    {
        // The coupon server's address; the player or a test points it at the stand-in CouponServer.
        public static string baseUrl = "http://coupon.invalid/";

        public static WWW LoadIDCreate(string packageName)
        {
            WWWForm form = new WWWForm();
            form.AddField("packageName", packageName);
            return new WWW(baseUrl + "idcreate", form);
        }
    }
}
