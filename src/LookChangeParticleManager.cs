/*
 * Destroys its own GameObject after waitTime (2.5 seconds), counted from Start by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class LookChangeParticleManager: MonoBehaviour {

	private const float waitTime = 2.5f;

	void Start () {
		StartCoroutine (WaitDestroy ());
	}

	IEnumerator WaitDestroy() {
		yield return new WaitForSeconds (waitTime);
		Destroy (gameObject);
	}
}
