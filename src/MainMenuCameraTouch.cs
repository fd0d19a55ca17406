using UnityEngine;

public class MainMenuCameraTouch : MonoBehaviour
{
	public static MainMenuCameraTouch MMCameraRef;

	public float CameraMoveTime = 2.0f;

	void Awake()
	{
		MMCameraRef = this;
	}

	public void MoveCameraToPillar(int Level_)
	{
		// The camera keeps its height and distance and centres on the pillar along the row.
		Vector3 Target = transform.position;
		Target.x = MainMenuController.MainMenuRef.PillarObjects[Level_ - 1].transform.position.x;
		GetComponent<PanZoomCamera>().ZoomPanCamera(Target, GetComponent<Camera>().orthographicSize, CameraMoveTime, false);
	}
}
