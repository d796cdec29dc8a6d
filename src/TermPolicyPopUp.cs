/*
 * Terms popup that shows the saved agreement check, then after half a second opens a web view
 * fitted over the texture's on-screen rectangle. Confirming saves the flag in PlayerPrefs and
 * closes the popup.
 */
using UnityEngine;
 
using System.Collections;

public class TermPolicyPopUp : BCLayer
{
	public Camera uiCamera;
	public WebViewObject wView;
	public UITexture texture;
	public UI2DSprite checkSprite;

	public void Start ()
	{
		uiCamera = GameObject.Find("Base").transform.Find ("Camera").GetComponent<Camera> ();
		int isTermsCheck = PlayerPrefs.GetInt("TermsCheckFlagKey", 0);


		if (isTermsCheck == 0) //false 일때
		{
			checkSprite.gameObject.SetActive (false);
		}
		else //true일때
		{
			checkSprite.gameObject.SetActive (true);
		}

		StartCoroutine(LoadTerm());
	}

   IEnumerator LoadTerm() 
   {
	   	
	    yield return new WaitForSeconds(0.5f);
	    wView.Init(OnWebviewInitCallBack);

		Vector2 posCenter = texture.transform.position;
		Vector2 sRect = new Vector2(texture.width, texture.height);

		Bounds bound = NGUIMath.CalculateAbsoluteWidgetBounds(texture.transform);
		
		Vector3 min = uiCamera.WorldToScreenPoint(bound.min);
		Vector3 max = uiCamera.WorldToScreenPoint(bound.max); 
		Vector2 center = uiCamera.WorldToScreenPoint(texture.transform.position);
		
		// Screen points count up from the bottom, while margins count inward from each edge. With
		// a 1920-high screen and max.y at 1500, top is 420; bottom reduces to min.y.
		int top = Screen.height - (int)max.y;
		int bottom = Screen.height - (Screen.height - (int)min.y);
		wView.SetMargins((int)min.x, top, Screen.width - (int)max.x, bottom);
		wView.LoadURL("http://admin.terms-host.example/provision/provision.php?lang=en");
		wView.SetVisibility(true);

		yield return 0 ;
	}

	public void OnClickTermsOk(){
		//체크박스 활성화
		checkSprite.gameObject.SetActive (true);


		//flag값 set 저장,
		PlayerPrefs.SetInt("TermsCheckFlagKey", 1);

		//켜져있는 팝업 닫아줌
		EndLayer(PopupRespond.CANCEL);
	}

	/// <summary>
	/// Every close reports CANCEL, whatever response is passed in.
	/// </summary>
	public override void EndLayer (PopupRespond respond = PopupRespond.CANCEL)
	{
		base.EndLayer (PopupRespond.CANCEL);
	}

	void OnWebviewInitCallBack(string msg)
	{
		Debug.Log ("OnWebviewInitCallBack = " + msg);
	}
}
