/*
 * Reports arrival by comparing the standing and destination floor objects.
 */
using UnityEngine;

public class BoxFriendMove : MonoBehaviour
{
	public GameObject StandingFloor;
	public GameObject DestinationFloor;

	public bool isBoxFriendReachedDesitnation()
	{
		return StandingFloor == DestinationFloor;
	}
}
