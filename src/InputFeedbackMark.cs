/*
 * Shows a tap marker and plays a tap sound when a released click lands on a floor the player may
 * move to. It reads the object InputManager cached on that frame and maps helper objects to their
 * floor. It then places and orients the particle effect and stops it 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class InputFeedbackMark : MonoBehaviour {
	public ParticleSystem ParticleObj;
	private ParticleSystemRenderer Psr;
	public GameObject ParticleGameObject;
	private Vector3 TempValue=Vector3.zero;
	void Start () {
		Psr = ParticleGameObject.GetComponent<ParticleSystemRenderer> ();
	
	}
	/// <summary>
	/// LateUpdate runs after every Update, so InputManager has already cached this frame's release
	/// raycast.
	/// </summary>
	void LateUpdate () {
		if (Input.GetMouseButtonUp (0) && InputManager.InputRef.isValidUserInputToMoveCharacter()) {
			if (InputManager.InputRef.GetRayCastedObj () != null) {
				GameObject g=InputManager.InputRef.GetRayCastedObj ();
				if(g.GetComponentInParent<InputGameobjectPlayerMove>()!=null){
					g=g.GetComponentInParent<InputGameobjectPlayerMove>().GetAssociateFloorObject();
				}
				if (g.CompareTag ("Floor") && !GameManager.ManagerRef.isPlayerInputRestricted) {
					GetComponent<PlayAudio> ().PlaySound (AudioClipCollection.ClipName.FloorTap);
					GetComponent<PlayAudio> ().SetPitch (0.8f);
					ParticleObj.Play ();
					TempValue = g.transform.position;
					// Floors whose names start with 'S' get a tilted marker just above the
					// surface. Others lie flat about half a unit up, higher again for names
					// containing "FOOT".
					if (g.name [0] == 'S') {
						if (g.transform.eulerAngles.y <= 0) {
							ParticleGameObject.transform.eulerAngles = new Vector3 (315, 90, 0);
						} else {
							ParticleGameObject.transform.eulerAngles = new Vector3 (0, 90, 315f);
						}
						TempValue.y += 0.06f;
					} else {
						ParticleGameObject.transform.eulerAngles = Vector3.zero;
						TempValue.y += 0.51f;
						if (g.name.Contains ("FOOT")) {
							TempValue.y += 0.15f;
						}
					}
					ParticleGameObject.transform.position = TempValue;
					StartCoroutine (DisableFeedback (0.3f));
				}
			}
		}
	}
	IEnumerator DisableFeedback(float Time_){
		yield return new WaitForSeconds (Time_);
		ParticleObj.Stop ();
	}
}
