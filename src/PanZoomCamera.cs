/*
 * Moves the camera and its orthographic size in straight lines to the given values over Time_
 * seconds, one step per frame, then sets the values exactly.
 */
using System.Collections;
using UnityEngine;

public class PanZoomCamera : MonoBehaviour
{
	public static PanZoomCamera PanZoomCameraRef;

	void Awake()
	{
		PanZoomCameraRef = this;
	}

	public void ZoomPanCamera(Vector3 Position_, float Zoom_, float Time_, bool Flag_)
	{
		StartCoroutine(PanZoom(Position_, Zoom_, Time_));
	}

	IEnumerator PanZoom(Vector3 Position_, float Zoom_, float Time_)
	{
		Camera Cam = GetComponent<Camera>();
		Vector3 StartPosition = transform.position;
		float StartZoom = Cam.orthographicSize;
		// With 1/60 s frames, 2 seconds take 120 steps; a Time_ of 0 skips the loop.
		for (float Elapsed = 0; Elapsed < Time_; Elapsed += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(StartPosition, Position_, Elapsed / Time_);
			Cam.orthographicSize = Mathf.Lerp(StartZoom, Zoom_, Elapsed / Time_);
			yield return null;
		}
		transform.position = Position_;
		Cam.orthographicSize = Zoom_;
	}
}
