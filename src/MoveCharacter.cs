using UnityEngine;

/// <summary>
/// The level's player, standing on StandingFloor.
/// </summary>
public class MoveCharacter : MonoBehaviour
{
	public GameObject StandingFloor;

	public void RecalcPlayerPos()
	{
		Vector3 FloorPos = StandingFloor.transform.position;
		transform.position = new Vector3(FloorPos.x, FloorPos.y + 1, FloorPos.z);
	}

	public void StopMovingForOtherClasses()
	{
		// The player has no walk of its own in these scripts, so there is nothing to stop.
	}
}
