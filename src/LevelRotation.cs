/*
 * Rotates a platform around point and axis while the user drags on it, then eases it to the
 * nearest 90 degrees and rounds its position. Only one platform turns at a time: the first one
 * raycast during a drag claims GameManager.RotationGroupID and releases it after snapping. m_Angle
 * tracks the total turn within 0 to 360. The player is stopped, repositioned or carried along
 * while the platform moves.
 */
using UnityEngine;

public class LevelRotation : MonoBehaviour
{
    public int RotationDirection;
    bool rotating;
    float m_Angle;
    public Vector3 point;
    public Vector3 axis;
    public bool playerRot;
    Vector3 CubePosScreen;
    Vector3 CubeRotation;
    float YAngle;
    float XAngle;
    float PreviousScreenAngle;
    RaycastHit hit;
    bool isAssignedToRotater;
    public bool PlayerRot { set { playerRot = value; } }
    void Start()
    {
        CubePosScreen = Camera.main.WorldToScreenPoint(point);

        XAngle = transform.localEulerAngles.x;
        YAngle = transform.localEulerAngles.y;

    }
    void LateUpdate()
    {
        float NewRot = 0.0f;

        bool PlayerOnRotatingPlatform;
        bool PlayerOnThisPlatform;
        GameObject player_ = GameObject.Find("Player");
        MoveCharacter mc = player_.GetComponent("MoveCharacter") as MoveCharacter;
        PlayerOnRotatingPlatform = mc.StandingFloor.GetComponent("Rotating") != null;
        PlayerOnThisPlatform = mc.StandingFloor == this.gameObject;
        // Unless playerRot is set, nothing runs while the player stands on any Rotating floor, not
        // even snapping.
        if (!playerRot && PlayerOnRotatingPlatform) return;

        if (InputManager.InputRef.isMouseDragging() && !GameManager.ManagerRef.isResetProgressing()) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
            if (Physics.Raycast(ray, out hit)) {
                if (hit.transform.GetComponent<Rotating>() != null) {
                        if (GameManager.RotationGroupID == -1 && hit.transform == transform) {
                            GameManager.RotationGroupID = GetInstanceID();
                            rotating = true;
                        }
                }
            }
        }
		if (Input.GetMouseButton(0) && GameManager.RotationGroupID == GetInstanceID() && !GameManager.ManagerRef.isResetProgressing())
        {
            // This is the pointer's angle around the platform's screen position; only its change
            // between frames is used.
            float ScreenAngle = Quaternion.FromToRotation(Vector3.up,( Input.mousePosition - CubePosScreen)).eulerAngles.z;
            if (RotationDirection == 0)
            {
                // Each frame with more than half a degree of pointer motion turns the platform at
                // 200 degrees per second in the drag's direction; RotationDirection 1 reverses the
                // sign.
                if (ScreenAngle - PreviousScreenAngle > 0.5)
                    NewRot = Time.deltaTime * 200;
                if (ScreenAngle - PreviousScreenAngle < -0.5)
                    NewRot = -Time.deltaTime * 200;
            }
            if (RotationDirection == 1)
            {
                if (ScreenAngle - PreviousScreenAngle > 0.5)
                    NewRot = -Time.deltaTime * 200;
                if (ScreenAngle - PreviousScreenAngle < -0.5)
                    NewRot = Time.deltaTime * 200;
            }
            PreviousScreenAngle = ScreenAngle;
            m_Angle += NewRot;
            while (m_Angle > 360) m_Angle -= 360;
            while (m_Angle < 0) m_Angle += 360;


            transform.RotateAround(point, axis, NewRot);
        }
        else
        {
            // Keeping PreviousScreenAngle current avoids a jump when the next drag begins.
            PreviousScreenAngle = Quaternion.FromToRotation(Vector3.up,( Input.mousePosition - CubePosScreen)).eulerAngles.z;
            // Example: m_Angle 100 gives floor(145 / 90) * 90 = 90, so NewRot is -10, scaled to
            // -2.5. Steps shrink by a quarter each frame until within 1 degree, then the rest is
            // applied at once.
            float ClosestDegree = Mathf.Floor( (m_Angle + 45f) / 90f) * 90f;

            NewRot = ClosestDegree - m_Angle;
            if (Mathf.Abs(NewRot) > 1f) NewRot *= 0.25f;
            // NewRot is exactly zero only after the remainder lands on the target, so this runs
            // once per finished turn.
            if (rotating && NewRot == 0.0f)
            {
                rotating = false;
                Vector3 cubePos = transform.position;
                transform.position = new Vector3(Mathf.Round(cubePos.x), Mathf.Round(cubePos.y), Mathf.Round(cubePos.z));
                if (PlayerOnThisPlatform)
                {
                    mc.RecalcPlayerPos();
                }
                GameManager.ManagerRef.ResetRotationGroupID();
            }
            m_Angle += NewRot;
            while (m_Angle > 360) m_Angle -= 360;
            while (m_Angle < 0) m_Angle += 360;
             transform.RotateAround(point, axis, NewRot);

        }
        // Any nonzero step halts the player's walk, and a player on this platform turns with it.
        if (NewRot != 0.0f)
        {
            rotating = true;
            mc.StopMovingForOtherClasses();
            if( !PlayerOnRotatingPlatform ) mc.RecalcPlayerPos();
            if (PlayerOnThisPlatform)
            {
                player_.transform.RotateAround(point, axis, NewRot);
            }
        }

    }
}
