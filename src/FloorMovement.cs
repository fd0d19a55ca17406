/*
 * Lets the player drag a group of floor pieces sideways with the mouse, and carries the NPC along
 * with them. A mouse press raycasts into the scene, and if the hit object has a FloorMovement and
 * no group is claimed yet, its GroupID and the press position go into GameManager's static
 * FloorMovementGroupID and HitPosition. Every instance reads these each frame, so all pieces
 * sharing that GroupID move together. Pieces with Directions 0 take a direction from the sign of
 * the drag and slide between MinLimitPos and MaxLimitPos. Releasing the button clears the claim.
 */
using UnityEngine;

public class FloorMovement : MonoBehaviour
{
	//Class References
	public static FloorMovement FloorMoveRef;

	//Public
	public float ScaleSize = 1.0f;
	public int GroupID = -1;

	//Private
	private bool playerMove;
	private float speed = 4.0f;
	public Vector3 MinLimitPos;
	public Vector3 MaxLimitPos;
	public int Directions;
	
	public bool isFloorMoving;

	//temp
	Vector3 tempPos;
	Vector3 TempPlayerPos;
	int HorizontalDir;
	RaycastHit hit;
	float RelativeMouseDistanceTravelled;

	public bool PlayerMove
	{
		set
		{
			playerMove = value;
		}
	}

	void Awake()
	{
		FloorMoveRef = this;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		GameObject NPCObj = GameObject.Find("NPC");
		NPCCharacterMove nCharacterMove = NPCObj.GetComponent("NPCCharacterMove") as NPCCharacterMove;

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.transform.GetComponent<FloorMovement>() != null)
				{
					if (GameManager.FloorMovementGroupID == -1)
					{
						GameManager.FloorMovementGroupID = hit.transform.GetComponent<FloorMovement>().GroupID;
						GameManager.HitPosition = Input.mousePosition;
					}	
				}
			}
		}

		if (GameManager.FloorMovementGroupID == GroupID)
		{
			tempPos = transform.localPosition;
			TempPlayerPos = NPCObj.transform.position;
			if (Directions == 0)
			{
				if (Input.GetMouseButton(0))
				{
					// This is press x minus current x, so dragging left gives a positive value and
					// direction -1; for example, a press at 300 and a current x of 250 give 50,
					// and the direction is -1.
					RelativeMouseDistanceTravelled = GameManager.HitPosition.x - Input.mousePosition.x;
					if (RelativeMouseDistanceTravelled > 0)
					{
						HorizontalDir = -1;
					}
					else if (RelativeMouseDistanceTravelled < 0)
					{
						HorizontalDir = 1;
					}
					else
					{
						HorizontalDir = 0;
					}
				}

				if (Input.GetMouseButtonUp(0))
				{
					GameManager.FloorMovementGroupID = -1;
					GameManager.HitPosition = Vector3.zero;
					isFloorMoving = false;
				}
	
				if (HorizontalDir == -1)//left
				{
					// Within 0.5 of the limit, the whole position snaps to the limit vector and
					// isFloorMoving becomes true; otherwise the floor moves 4 units per second and
					// the NPC moves 1.5 units per second.
					if (tempPos.x < MinLimitPos.x + 0.5)
					{
						tempPos = MinLimitPos;
						isFloorMoving = true;
					}
					else
					{
						tempPos.x -= Time.deltaTime * speed;
						TempPlayerPos.x -= Time.deltaTime * 1.5f;
						isFloorMoving = false;
					}
				}
				else if (HorizontalDir == 1)
				{
					if (tempPos.x > MaxLimitPos.x - 0.5)
					{
						tempPos = MaxLimitPos;
						isFloorMoving = true;
					}
					else
					{
						tempPos.x += Time.deltaTime * speed;
						TempPlayerPos.x += Time.deltaTime * 1.5f;
						isFloorMoving = false;
					}
				}
			}
			transform.localPosition = tempPos;
			NPCObj.transform.position = TempPlayerPos;
		}
	}
}
