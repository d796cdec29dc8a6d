/*
 * While shake is positive, each frame moves camTransform to a random offset within shakeAmount of
 * the position stored on enable. Shake counts down by decreaseFactor per second, and the position
 * is restored once it reaches zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	
	public float shakeAmount =0.7f;
	public float decreaseFactor = 1.0f;
	public float shake = 0.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	void Update()
	{
		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shake -= Time.deltaTime * decreaseFactor;

		}
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
