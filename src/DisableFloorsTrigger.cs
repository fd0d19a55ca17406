/*
 * The first collider entering this trigger switches PlatformObj on or off per
 * isEnableFloorOnTrigger; later entries change nothing.
 */
using UnityEngine;

public class DisableFloorsTrigger : MonoBehaviour {
	public GameObject PlatformObj;
	public bool isEnableFloorOnTrigger;
	private bool isTriggered;
	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider ColObj){
		if (!isTriggered) {
			if(isEnableFloorOnTrigger){
				PlatformObj.SetActive (true);
			}else{
				PlatformObj.SetActive (false);
			}
			isTriggered=true;
		}
	}
}
