using UnityEngine;

/// <summary>
/// Copies the target's world position every frame; FollowingObj must be assigned.
/// </summary>
public class FollowBoxFriendCube : MonoBehaviour
{
	public GameObject FollowingObj;
	Vector3 TempPos;


	// Update is called once per frame
	void Update()
	{
		TempPos = FollowingObj.transform.position;
		transform.position = TempPos;
	}
}
