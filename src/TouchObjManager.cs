/*
 * Destroys its own GameObject waitTime seconds after Start, 2.5 s unless changed before the
 * coroutine ends.
 */
using System.Collections;
using UnityEngine;

public class TouchObjManager : MonoBehaviour
{
	public Animation ani;

	private float waitTime = 2.5f;

	private void Start()
	{
		StartCoroutine(DestroyObj());
	}

	private IEnumerator DestroyObj()
	{
		yield return new WaitForSeconds(waitTime);
		// Removes the whole GameObject, not just this component.
		Object.Destroy(base.gameObject);
	}
}
