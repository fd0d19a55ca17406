/*
 * Maps a tapped object to its floor; a BOX whose BoxFriendMove has not arrived maps to the floor
 * it currently stands on.
 */
using UnityEngine;

public class InputGameobjectPlayerMove : MonoBehaviour {
	public GameObject AssociatedFloorObj;
	public GameObject GetAssociateFloorObject(){
		if (this.gameObject.CompareTag ("BOX") && !GetComponent<BoxFriendMove> ().isBoxFriendReachedDesitnation ()) {
			return GetComponent<BoxFriendMove> ().StandingFloor;
		}
		return AssociatedFloorObj;
	}
	// Use this for initialization
	void Start () {
	
	}
}
