/*
 * Singleton that tracks mouse or touch input for other scripts. It caches the object hit by a
 * raycast on press and release frames, and flags a drag once the pointer moves more than 5 pixels
 * from the press point. It also marks gestures held while a pillar moves or a floor rotates, so
 * they are not treated as move taps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManager : MonoBehaviour {
	public static InputManager InputRef;
	private bool InputTouchedForPillarMove;
	private Vector3 PrevMousePos;
	public bool isMouseDragged;
	private Vector3 Distance;
	private float DragDirection;
	private GameObject LastRaycastedGameObject;
	
	void Awake () {
		InputRef = this;
	}
	
	
	void Update () {
		if (Input.GetMouseButtonUp (0) || Input.GetMouseButtonDown (0)) {
			LastRaycastedGameObject = InputTouchedObject ();
		}
		OnMouseDrag ();
		//To check input is touched directly on the pillar to move it.
		if (Input.GetMouseButtonDown (0)) {
			InputTouchedForPillarMove = false;
		}
		if (Input.GetMouseButton (0)) {
			if (GameManager.isPillarMoving || GameManager.isFloorRotating) {
				// Once set, the flag stays until the next press, so the release ending this
				// gesture is rejected.
				InputTouchedForPillarMove = true;
			}
		}
	}
	void OnMouseDrag () {
		if (Input.GetMouseButtonDown (0) && !isMouseDragged) {
			PrevMousePos = Input.mousePosition;
		}
		if (Input.GetMouseButton (0) && !isMouseDragged) {
			Distance = Input.mousePosition - PrevMousePos;
			if (Distance.magnitude > 5) {
				isMouseDragged = true;
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			isMouseDragged = false;
			PrevMousePos = Input.mousePosition;
		}
	}
	public bool isMouseDragging(){
		return isMouseDragged;
	}
	public bool isValidUserInputToMoveCharacter(){
		if (InputTouchedForPillarMove) {
			return false;
		}
		// Input in the scene with build index 7 never counts as a move.
		if (SceneManager.GetActiveScene ().buildIndex == 7) {
			return false;
		}
		return true;
	}
	public GameObject InputTouchedObject(){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit)) {
			return hit.transform.gameObject;
		}
		return null;
	}
	public GameObject GetRayCastedObj(){
		return LastRaycastedGameObject;
	}
}
