/*
 * Base popup layer. StartLayer shows the object, plays an optional opening clip and a sound.
 * EndLayer plays an optional closing clip and, after that clip's length, detaches the layer from
 * its parent scene, passes the response and stored data to the callback, then destroys or hides
 * the object. SetBaseData stores that callback and data beforehand.
 */
using UnityEngine;
using System.Collections;

public class BCLayer : MonoBehaviour 
{
	/// <summary>
	/// When true, closing destroys the object; when false, closing only deactivates it so it can be
	/// shown again.
	/// </summary>
	public bool isPrefab = false;
	public int groupId;

	private PopupManager.CALLBACK callBack;
	protected object data;
	public Animation ani;
	public AnimationClip aniStart;
	public AnimationClip aniEnd;
	public bool backKeyEnable = true;

	private BCScene _parentScene;
	public BCScene parentScene{
		get { return _parentScene; }
		set { _parentScene = value; }
	}
	
	public virtual void StartLayer()
	{
		// An inactive object plays no animation, so it is shown first.
		if (!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}

		if (aniStart != null)
		{
			ani.clip = aniStart;
			ani.Play ();
		}

		Singleton<BaseSingleton>.Instance.SoundPlay("popup", SettingSoundType.EFFECT, false);
	}
	
	public void SetBaseData(PopupManager.CALLBACK _callBack = null, object _data = null)
	{
		callBack = _callBack;
		data = _data;
	}

	public virtual void EndLayer(PopupRespond respond = PopupRespond.CANCEL)
	{
		// Zero means there is no closing clip, so the coroutine resumes on the next frame.
		float waitTime = 0;
		if(aniEnd != null)
		{
			waitTime = aniEnd.length;
			ani.clip = aniEnd;
			ani.Play();
		}
		
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
		StartCoroutine (EndProcess (respond, waitTime));
	}

	IEnumerator EndProcess(PopupRespond respond = PopupRespond.CANCEL, float waitTime = 0)
	{
		yield return new WaitForSeconds(waitTime);
		
		// parentScene is cleared after removal, so any later close skips removal.
		if(parentScene != null)
		{
			parentScene.RemoveLayer(this);
			parentScene = null;
		}


		if (callBack != null)
			callBack(respond, data);
		
		if(isPrefab)
		{
			GameObject.Destroy(this.gameObject);	
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
