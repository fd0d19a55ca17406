using UnityEngine;

/// <summary>
/// The menu character: stands on, or walks to, the pillar of a level.
/// </summary>
public class MenuPlayerController : MonoBehaviour
{
	public static MenuPlayerController MenuPlayerRef;

	public float Speed = 3.0f;
	Vector3 TargetPos;

	void Awake()
	{
		MenuPlayerRef = this;
		TargetPos = transform.position;
	}

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, TargetPos, Speed * Time.deltaTime);
	}

	Vector3 GetPillarTop(int Level_)
	{
		return MainMenuController.MainMenuRef.PillarObjects[Level_ - 1].transform.position + Vector3.up;
	}

	public void SetPlayerPosition(int Level_)
	{
		TargetPos = GetPillarTop(Level_);
		transform.position = TargetPos;
	}

	public void MovePlayerToSelectedLevel(int Level_)
	{
		TargetPos = GetPillarTop(Level_);
	}
}
