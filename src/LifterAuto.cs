/*
 * Moves a pillar along local y between DownLimitPos and UpLimitPos when something enters its
 * trigger or SetPillarMovement is called. It travels at 2 units per second and snaps to the limit
 * once within half a unit.
 */
using UnityEngine;

public class LifterAuto : MonoBehaviour {
	public Vector3 UpLimitPos;
	public Vector3 DownLimitPos;
	bool isTriggered;
	bool isPlayerStanding;
	Vector3 TargetPos;
	bool isPillarMoving;
	float speed=2.0f;
	Vector3 tempPos;
	bool isDestinationReached;
	int Direction;
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
		
	}
	void OnTriggerEnter(Collider ColObj){
		if (!isPillarMoving) {
			isPillarMoving=true;
			SetDirection();
		}
	}
	void SetDirection(){
		Direction = 0;
		// Direction comes from exact y equality with a limit: -1 moves up toward UpLimitPos, and 1
		// moves down toward DownLimitPos.
		if (this.transform.localPosition.y == UpLimitPos.y) {
			Direction = 1;
			TargetPos=DownLimitPos;
		}
		if (this.transform.localPosition.y == DownLimitPos.y) {
			Direction = -1;
			TargetPos=UpLimitPos;
		}
	}
	void Update () {
		MovePillar (true);
	}
	public void SetPillarMovement(bool Flag_){
		if (!isPillarMoving) {
			isPillarMoving=Flag_;
			SetDirection();
		}
	}
	public bool CheckIsPillarMoving(){
		return isPillarMoving;
	}
	void MovePillar(bool isMoving_){
		if (isPillarMoving) {
			tempPos = this.transform.localPosition;
			if (Direction < 0) {
				// Example: with target y 4 and y 3.6, 3.6 > 3.5, so y snaps to 4 and movement
				// ends.
				if (tempPos.y > TargetPos.y - 0.5) {
					tempPos.y = TargetPos.y;
					isPillarMoving = false;
				} else {
					tempPos.y += Time.deltaTime * speed;
				}
			}
			if (Direction > 0) {
				if (tempPos.y < TargetPos.y + 0.5) {
					tempPos.y = TargetPos.y;
					isPillarMoving = false;
				} else {
					tempPos.y -= Time.deltaTime * speed;
				}
			}
			this.transform.localPosition = tempPos;
		}
	}
	public Vector3 GetPillarPosition(){
		return this.transform.localPosition;
	}
}
