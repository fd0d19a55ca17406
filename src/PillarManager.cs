/*
 * Shows or hides a pillar's gem and shows its tiles, both child objects.
 */
using UnityEngine;

public class PillarManager : MonoBehaviour
{
	public GameObject GemObj;
	public GameObject TilesObj;
	public GameObject PillarUnlockEffect;

	public void EnableGem(bool Flag_)
	{
		GemObj.SetActive(Flag_);
	}

	public void UnlockTiles()
	{
		TilesObj.SetActive(true);
	}
}
