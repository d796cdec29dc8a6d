/*
 * Forwards click and press callbacks from this object to a receiver GameObject by SendMessage,
 * passing this GameObject as the argument.
 */
using UnityEngine;
using System.Collections;

public class ClickEventReceiver : MonoBehaviour
{
	public GameObject Reciver = null;
	string RootName = string.Empty;

	void _SendMessage(string messageName)
	{
		if(Reciver == null)
		{
			Debug.LogWarning("Not Find Reciver:" + this.gameObject.name);
			return;
		}
		Reciver.SendMessage(messageName, this.gameObject);
	}

	void Awake()
	{
	}
		
	IEnumerator Start()
	{
		// RootName stays empty here, so this polls for an object named GUI@ every Util.yieldTime
		// seconds. OnCreate is sent only once a receiver is found.
		if (Reciver == null)
			while (true)
			{
				Reciver = GameObject.Find("GUI@" + RootName);
				if (Reciver != null) break;
				yield return new WaitForSeconds(Util.yieldTime);
			}		

		_SendMessage("OnCreate");
	}

	void OnClick()
	{
		_SendMessage("OnClick");
	}

	void OnPress(bool isPressed)
	{
		// While the component is disabled, press and release are not forwarded.
		if (enabled)
		{
			if (isPressed) _SendMessage("OnPress");
			else _SendMessage("OnRelease");
		}
	}

	void OnActivate()
	{
	}

}
