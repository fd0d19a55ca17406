/*
 * Fades the material colour from its current value to ThemeColor over LerpTime seconds, then sets
 * it exactly; it needs a MeshRenderer on the same object.
 */
using System.Collections;
using UnityEngine;

public class PillarColor : MonoBehaviour
{
	public Color ThemeColor;
	public float LerpTime = 1.0f;

	public void LerpColorTheme()
	{
		StartCoroutine(LerpColor());
	}

	IEnumerator LerpColor()
	{
		Material PillarMaterial = GetComponent<MeshRenderer>().material;
		Color StartColor = PillarMaterial.color;
		for (float Elapsed = 0; Elapsed < LerpTime; Elapsed += Time.deltaTime)
		{
			PillarMaterial.color = Color.Lerp(StartColor, ThemeColor, Elapsed / LerpTime);
			yield return null;
		}
		PillarMaterial.color = ThemeColor;
	}
}
