using UnityEngine;

/// <summary>
/// Copies the target's world position every frame; FollowingObj must be assigned.
/// </summary>
public class FollowBoxFriendCube : MonoBehaviour
{
	public GameObject FollowingObj;


	// Update is called once per frame
	void Update()
	{
		transform.position = FollowingObj.transform.position;
	}
}
