/*
 * Unity component exposing four public button click handlers that take no action.
 */
using UnityEngine;

public class ActionManager : MonoBehaviour
{
	public void OnClickBtStory()
	{
	}

	public void OnClickBtSleep()
	{
	}

	public void OnClickBtSkinship()
	{
	}

	public void OnClickBtLike()
	{
	}
}
