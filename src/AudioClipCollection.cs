using UnityEngine;

public class AudioClipCollection : MonoBehaviour
{
	public enum ClipName { FloorTap, GateOpenClose, WhenKeyPillariscomingout, GemCollection, MenuPillarTap }

	public static AudioClipCollection ClipCollectionRef;

	// One clip for each ClipName, in the enum's order.
	public AudioClip[] Clips;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		ClipCollectionRef = this;
	}
}
