using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;


public class PaymentWallManager : Singleton<PaymentWallManager>
{
    public class Product
    {
        private string mProduct_idx = null;
        private string mProduct_id = null;
        private string mProduct_cost = null;
        private string mProduct_give_cash = null;
        private string mProduct_bonus = null;
        private string mProduct_name = null;


        public Product() { }
        public Product(string _index, string _id, string _name, string _cost, string _give_cash, string _bonus)
        {
            mProduct_idx = _index;
            mProduct_id = _id;
            mProduct_name = _name;
            mProduct_cost = _cost;
            mProduct_give_cash = _give_cash;
            mProduct_bonus = _bonus;        
        }

        public int product_idx
        {
            get { return int.Parse(mProduct_idx); }
            set { mProduct_idx = value.ToString(); }
        }
        public string product_id
        {
            get { return mProduct_id; }
            set { mProduct_id = value.ToString(); }
        }
        public int product_cost
        {
            get { return int.Parse(mProduct_cost); }
            set { mProduct_cost = value.ToString(); }
        }
        public int product_give_cash
        {
            get { return int.Parse(mProduct_give_cash); }
            set { mProduct_give_cash = value.ToString(); }
        }
        public int product_bonus
        {
            get { return int.Parse(mProduct_bonus); }
            set { mProduct_bonus = value.ToString(); }
        }
        public string product_name
        {
            get { return mProduct_name; }
            set { mProduct_name = value; }
        }
    }

    public class PurchasedData
    {
        public string RefId;

        public string ProductId;

        public int Flag;

        public PurchasedData()
        {
            Flag = -1;
        }
    }

    public class PurchasedItem
    {
        public int Code;
        public string Desc;
        public List<PurchasedData> DataList;

        public PurchasedItem()
        {
            DataList = new List<PurchasedData>();
        }
    }

    public class ConfirmResult
    {
        public int Code;
        public string Desc;
        public List<string> DataList;

        public ConfirmResult()
        {
            DataList = new List<string>();
        }
    }

    #region SDK Method
    public enum ResultCode
    {
        SUCCESSFUL = 1,
        ERROR = 2,
        FAILED = 3,
        PROCESSING = 4,
        CANCEL = 5,
        MERCHANT_PROCESSING = 6
    }

    public enum MSGCODE
    {
        successed = 31000000,
        failed = 30000000,
        invalidvalue = 30000001,
        nothing = 30000002
    }

    public enum ConsumeStatus
    {
        pingback = 0,
        consume = 1,
        consumeConfirm = 2
    }
    #endregion


    //const
    private const string PaymentUrl = "https://api.paymentwall.com/api/subscription/?";
    private const string ConsumeServerURL = "https://billing.game-shop.example/";


    //android
    public static AndroidJavaObject Android
    {
        get
        {
            if (
#if UNITY_EDITOR
                Application.platform == RuntimePlatform.Android ||
#endif
                Application.platform == RuntimePlatform.Android)
                _android = new AndroidJavaObject("com.paymentbridge.PaymentWebView");
            return _android;
        }
    }
    private static AndroidJavaObject _android = null;


    //private
    private bool IsInit = false;
    private bool IsTrans = false;
    private int RetryCount = 0;
    private string UserId = "test_user_1";
    private string widgetId = "p1_1";
    private string FirstTime = string.Empty;
    private List<Product> ProductList = new List<Product>();
    private List<PurchasedData> PurchasedDataList = new List<PurchasedData>();
    private List<PurchasedData> ConfirmDataList = new List<PurchasedData>();


    //public
    public string projectKey = string.Empty;
    public string secretKey = string.Empty;


    //event
    public event Action<Product> PurchaseSucceedEvent;
    public event Action<bool> OnPurchaseActivityOpen;


    #region MonoBehaviour Method
    //
    // public method
    //

    public void Init()
    {
        int iFlagInstall = PlayerPrefs.GetInt("IsFirstInstallFlag", 0);
        FirstTime = PlayerPrefs.GetString("FirstInstallTime", "0");

        if (iFlagInstall == 0)
        {
            DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            int unixTime = (int)(DateTime.UtcNow - unixEpoch).TotalSeconds;
            FirstTime = unixTime.ToString();

            PlayerPrefs.SetString("FirstInstallTime", FirstTime);
            PlayerPrefs.SetInt("IsFirstInstallFlag", 1);
        }

        InitItemList();

        StartCoroutine(RestoreInAppItem(1));
    }

    private void InitItemList()
    {
        Debug.Log("PaymentWallManger::InitItemList");

        ProductList.Clear();
        ProductList.Add(new Product("0", "sp_g_silver_3300", "은화 30,000개", "18", "30000", "0"));  
        ProductList.Add(new Product("1", "sp_g_silver_5500", "은화 50,000개", "30", "50000", "0"));
        ProductList.Add(new Product("2", "sp_g_silver_11000", "은화 100,000개", "60", "100000", "0"));
        ProductList.Add(new Product("3", "sp_g_package1_11000", "큰 양 은화 세트", "60", "0", "0"));
        ProductList.Add(new Product("4", "sp_g_package2_4400", "작은 양 은화 세트", "25", "0", "0"));
        ProductList.Add(new Product("5", "sp_g_package3_5500", "귀여운 동물 파자마 세트", "30", "0", "0"));                
    }

    public Product GetProduct(string _id)
    {
        for (int i = 0; i < ProductList.Count; ++i)
        {
            if (ProductList[i].product_id == _id)
            {
                return ProductList[i];
            }
        }
        return null;
    }

    public void InappPurchase(string _id)
    {
        if (!IsInit)
        {
            return;
        }


        Product product = GetProduct(_id);
        if (product == null)
        {
            Debug.Log("Product Id error. (" + _id + ")");
            return;
        }

        UserId = CouponID.Instance.UserID;
        Debug.LogError("UserId : " + UserId);

        string url = GetUrl(_id, product.product_name, "CNY", product.product_cost.ToString());
        Debug.Log("InAppUrl : " + url);
        PaymentWallManager.Android.Call("Init", this.name, url);
    }

    public string GetUrl(string goodsId, string itemName, string currencyCode, string price)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string> { };

        parameters["key"] = projectKey; // your project key
        parameters["uid"] = UserId; // your user id
        parameters["widget"] = widgetId; // a valid widget code
        parameters["packageName"] = Application.bundleIdentifier;
        parameters["userId"] = UserId;
        parameters["osFlag"] = "1";

        parameters["custom[packageName]"] = Application.bundleIdentifier;
        parameters["custom[userId]"] = UserId;
        parameters["custom[osFlag]"] = "1";

        parameters["ag_external_id"] = goodsId;
        parameters["ag_name"] = itemName;
        parameters["ag_type"] = "fixed";
        parameters["amount"] = price;
        parameters["currencyCode"] = currencyCode;
        parameters["ps"] = "all";
        parameters["sign_version"] = "2";
        parameters["success_url"] = "url://paymentsuccessful";
        parameters["history[registration_date]"] = FirstTime;

        // generate signature according to sign_version
        parameters["sign"] = CalculateSignature(parameters, secretKey, 2);

        string url = PaymentUrl + BuildQueryString(parameters, "&");
        return url;
    }

    private string BuildQueryString(Dictionary<string, string> dict, string s)
    {
        StringBuilder sb = new StringBuilder();
        int iCount = 0;
        bool isLastFlag = false;

        foreach (var d in dict.Keys)
        {
            if (iCount == dict.Count - 1) isLastFlag = true;
            var value = Uri.EscapeDataString(dict[d] ?? string.Empty);
            if (isLastFlag)
                sb.AppendFormat("{0}={1}", d, value);
            else
                sb.AppendFormat("{0}={1}{2}", d, value, s);
            iCount++;
        }
        return sb.ToString();
    }

    public static string CalculateSignature(Dictionary<string, string> parameters, string secret, int version)
    {
        var baseString = string.Empty;
        parameters = parameters.OrderBy(d => d.Key, StringComparer.Ordinal).ToDictionary(d => d.Key, d => d.Value);
        foreach (var p in parameters)
        {
            baseString += String.Format("{0}={1}", p.Key, p.Value);
        }

        baseString += secret;

        // for signature version 2 use MD5 hashing, otherwise SHA256
        if (version == 2)
        {
            return getHash(baseString, "md5");
        }
        else
        {
            return getHash(baseString, "sha256");
        }
    }


    protected static string getHash(string inputString, string algorithm)
    {
        HashAlgorithm hashString = null;
        if (algorithm == "md5")
        {
            hashString = MD5.Create();
        }
        else if (algorithm == "sha256")
        {
            hashString = SHA256.Create();
        }

        byte[] bytes = hashString.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
        {
            sb.Append(bytes[i].ToString("X2"));
        }

        return sb.ToString().ToLower();
    }


    public void InappPurchaseResult(string code)
    {
        ResultCode resultCode = (ResultCode)(int.Parse(code));
        Debug.Log("PaymentSDK ResultCode = " + resultCode.ToString());
        switch (resultCode)
        { 
            case ResultCode.SUCCESSFUL:
                //DB와 클라이언트에 반영해그러면 된다.
                StartCoroutine(ReqCheckPurchaseList(10));
                break;
            case ResultCode.ERROR:
                Debug.Log("InappPurchase ERROR.");
                break;
            case ResultCode.FAILED:
                Debug.Log("InappPurchase FAILED.");
                break;
            case ResultCode.PROCESSING:
                //정상 일 수 있다.;
                break;
            case ResultCode.CANCEL:
                Debug.Log("InappPurchase Cancel.");
                break;
            case ResultCode.MERCHANT_PROCESSING:
                //정상 일 수 있다.
                break;
        }
    }

    public IEnumerator ReqCheckPurchaseList(int _retryCount)
    {
        Debug.Log("ReqCheckPurchaseList");
        RetryCount = 0;
        PurchasedDataList.Clear();

        while (RetryCount <= _retryCount)
        {
            yield return new WaitForSeconds(1f);

            WWWForm form = new WWWForm();
            form.AddField("userId", UserId);
            WWW www = new WWW(ConsumeServerURL + "consume", form);

            yield return www;

            if (www.error != null)
            {
                Debug.Log("ReqPurchaseList error : " + www.error);
            }

            PurchasedItem result = JsonToPurchasedItem(www.text);
            switch ((MSGCODE)(result.Code))
            {
                case MSGCODE.successed:
                    if (result.DataList.Count != 0)
                    {
                        for (int i = 0; i < result.DataList.Count; ++i)
                        {
                            Debug.Log("---- ref : " + result.DataList[i].RefId.ToString());
                            Debug.Log("-- data[" + i + "]");
                        }
                        Debug.Log("code : " + result.Code.ToString());
                        Debug.Log("data list count : " + result.DataList.Count.ToString());
                        Debug.Log("Respone : consume ================================ ");

                        for (int i = 0; i < result.DataList.Count; ++i)
                        {
                            PurchasedData data = new PurchasedData();
                            data.RefId = result.DataList[i].RefId;
                            data.ProductId = result.DataList[i].ProductId;
                            PurchasedDataList.Add(data);
                        }

                        yield return StartCoroutine(ApplyPurchasedData(PurchasedDataList));
                        yield break;
                    }
                    else
                    {
                        Debug.Log("Respone : consume DataList 0");
                    }
                    break;
                case MSGCODE.failed:
                    break;
                case MSGCODE.nothing:
                    RetryCount++;
                    Debug.Log("Respone : consume Retry.");
                    continue;
                case MSGCODE.invalidvalue:
                    break;
            }
            RetryCount++;
            Debug.Log("Respone : consume Retry.");

        }

        yield return 0;
    }
    
    IEnumerator ReqConsumeConfirm()
    {
        WWWForm form = new WWWForm();
        MelviRia.JSONObject data = MelviRia.JSONObject.Create();
        for (int i = 0; i < ConfirmDataList.Count; ++i)
        {
            data.Add(ConfirmDataList[i].RefId);
        }

        form.AddField("refs", data.ToString());
        form.AddField("userId", UserId);
        WWW www = new WWW(ConsumeServerURL + "consumeConfirm", form);

        yield return www;

        if (www.error != null)
        {
            yield break;
        }

        ConfirmResult result = JsonToConsumeConfirmResult(www.text);

        //로그 미리보기
        if (result != null)
        {
            Debug.Log("======================================================== ");
            if (result.DataList.Count != 0)
            {
                for (int i = 0; i < result.DataList.Count; ++i)
                {
                    Debug.Log("---- ref : " + result.DataList[i]);
                }
                Debug.Log("Consumed Fail Count : " + result.DataList.Count.ToString());
            }
            Debug.Log("code : " + result.Code.ToString());
            Debug.Log(("desc : " + result.Desc));
            Debug.Log("Respone : consumeConfirm ================================ ");
        }
        ConfirmDataList.Clear();
        yield return 0;
    }
    #endregion

    #region MonoBehaviour Method

    public IEnumerator ReqPurchasedStatusList()
    {
        PurchasedDataList.Clear();
        WWWForm form = new WWWForm();
        form.AddField("userId", UserId);
        WWW www = new WWW(ConsumeServerURL + "getBillingList", form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("ReqPurchasedStatusList error : " + www.error);
        }
        else
        {
            PurchasedItem result = JsonToPurchasedItem(www.text);

            Debug.Log("======================================================== ");
            for (int i = 0; i < result.DataList.Count; ++i)
            {
                Debug.Log("---- flag : " + result.DataList[i].Flag.ToString());
                Debug.Log("---- ref : " + result.DataList[i].RefId.ToString());
                Debug.Log("-- data[" + i + "]");
                
                if (result.DataList[i].Flag == (int)ConsumeStatus.consume)
                {
                    PurchasedData data = new PurchasedData();
                    data.RefId = result.DataList[i].RefId;
                    data.ProductId = result.DataList[i].ProductId;
                    PurchasedDataList.Add(data);
                }
            }
            Debug.Log("code : " + result.Code.ToString());
            Debug.Log("data list count : " + result.DataList.Count.ToString());
            Debug.Log("Respone : getBillingList ================================ ");
        }

        yield return StartCoroutine(ApplyPurchasedData(PurchasedDataList));
        yield return 0;
    }

    IEnumerator ApplyPurchasedData(List<PurchasedData> _data)
    {
        if (_data.Count > 0)
        {
            ConfirmDataList = new List<PurchasedData>();

            for (int i = 0; i < _data.Count; ++i)
            {
                Product product = GetProduct(_data[i].ProductId);
                //성공하면 인앱 아이템 넘기기
                ConfirmDataList.Add(_data[i]);

                if (PurchaseSucceedEvent != null)
                {
                    PurchaseSucceedEvent(product);
                }

                yield return 0;
            }
            yield return StartCoroutine(ReqConsumeConfirm());
        }

        yield return 0;
    }

    public void Restore(int _retryCount)
    {
        StartCoroutine(RestoreInAppItem(_retryCount));
    }


    public IEnumerator RestoreInAppItem(int _retryCount)
    {
        if (IsTrans)
        {
            yield break;
        }
        IsTrans = true;

        yield return StartCoroutine(ReqCheckPurchaseList(_retryCount));
        yield return StartCoroutine(ReqPurchasedStatusList());

        IsInit = true;
        IsTrans = false;

        Debug.Log("RestoreInAppItem Complete");
    }

    //
    //public method
    //

    public PurchasedItem JsonToPurchasedItem(string _str)
    {
        //파싱하기
        MelviRia.JSONObject jsonNode = new MelviRia.JSONObject(_str, -2, false, false);

        PurchasedItem purchased = new PurchasedItem();

        //code
        MelviRia.JSONObject code = jsonNode.GetField("code");
        purchased.Code = int.Parse(code.str);

        //desc
        purchased.Desc = jsonNode.GetField("desc").str;


        if (jsonNode.HasField("data"))
        {
            //data
            List<MelviRia.JSONObject> data = jsonNode.GetField("data").list;
            int max = data.Count;
            for (int i = 0; i < max; i++)
            {
                PurchasedData iap = new PurchasedData();
                iap.RefId = data[i].GetField("ref").str;

                //구버전 호환
                if (data[i].HasField("product_id"))
                {
                    iap.ProductId = data[i].GetField("product_id").str;
                }
                if (data[i].HasField("flag"))
                {
                    iap.Flag = (int)data[i].GetField("flag").n;
                }

                purchased.DataList.Add(iap);
            }
        }

        return purchased;
    }

    public ConfirmResult JsonToConsumeConfirmResult(string _str)
    {
        ConfirmResult conf = new ConfirmResult();

        //파싱하기
        MelviRia.JSONObject jsonNode = new MelviRia.JSONObject(_str, -2, false, false);

        //code
        MelviRia.JSONObject tCode = jsonNode.GetField("code");
        conf.Code = int.Parse(tCode.str);

        //desc
        conf.Desc = jsonNode.GetField("desc").str;

        //data
        List<MelviRia.JSONObject> data = new List<MelviRia.JSONObject>();
        if (jsonNode.HasField("data"))
        {
            data = jsonNode.GetField("data").list;
        }

        int max = data.Count;
        for (int i = 0; i < max; i++)
        {
            conf.DataList.Add(data[i].str);
        }

        return conf;
    }
    #endregion

    #region UnityCallback
    public void WebViewCallBack(string _msg)
    {
        Debug.Log("WebViewCallBack - " + _msg);
    }

    public void OpenActivity(string isOpen)
    {
        if (OnPurchaseActivityOpen != null)
        {
            OnPurchaseActivityOpen(bool.Parse(isOpen));
        }
    }

    public void UnityLog(string _msg)
    {
        Debug.Log("javaFrom - " + _msg);
    }

 
    #endregion
}
