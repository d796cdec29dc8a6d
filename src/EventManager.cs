/*
 * Empty virtual handlers that match the messages ClickEventReceiver sends along with the sender
 * GameObject. Subclasses override only the ones they need, and the second base class adds the same
 * set on top of Singleton.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
	public virtual void OnCreate(GameObject gui){}
	public virtual void OnClick(GameObject gui){}
	public virtual void OnPress(GameObject gui){}
	public virtual void OnRelease(GameObject gui){}
	public virtual void OnActivate(GameObject gui){}
}

public class EventManagerSingleTone<T> : Singleton<T> where T : Singleton<T>
{
	public virtual void OnCreate(GameObject gui){}
	public virtual void OnClick(GameObject gui){}
	public virtual void OnPress(GameObject gui){}
	public virtual void OnRelease(GameObject gui){}
	public virtual void OnActivate(GameObject gui){}
}
