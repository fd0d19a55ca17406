/*
 * Shakes its object left and right about its starting spot for ShakeTime seconds in a coroutine,
 * then puts it back exactly.
 */
using System.Collections;
using UnityEngine;

public class ObjectShakeController : MonoBehaviour
{
	public static ObjectShakeController ObjectShakeRef;

	public float ShakeTime = 0.5f;
	public float ShakeAmount = 0.1f;

	void Awake()
	{
		ObjectShakeRef = this;
	}

	public void StartObjectShake()
	{
		StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		Vector3 OriginalPos = transform.localPosition;
		for (float Elapsed = 0; Elapsed < ShakeTime; Elapsed += Time.deltaTime)
		{
			// The offset is ShakeAmount times the sine of 60 × elapsed radians, so ±0.1 units by
			// default.
			transform.localPosition = OriginalPos + Vector3.right * (Mathf.Sin(Elapsed * 60) * ShakeAmount);
			yield return null;
		}
		transform.localPosition = OriginalPos;
	}
}
