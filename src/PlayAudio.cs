using UnityEngine;

/// <summary>
/// Plays the collection's clips on this object's AudioSource.
/// </summary>
public class PlayAudio : MonoBehaviour
{
	public void PlaySound(AudioClipCollection.ClipName Clip_)
	{
		GetComponent<AudioSource>().PlayOneShot(AudioClipCollection.ClipCollectionRef.Clips[(int)Clip_]);
	}

	public void SetPitch(float Pitch_)
	{
		GetComponent<AudioSource>().pitch = Pitch_;
	}

	public void SetVolume(float Volume_)
	{
		GetComponent<AudioSource>().volume = Volume_;
	}
}
