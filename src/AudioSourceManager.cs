using UnityEngine;

/// <summary>
/// The saved sound setting: 1 on (the default), 0 off, which silences the listener.
/// </summary>
public class AudioSourceManager : MonoBehaviour
{
	public static AudioSourceManager AudioSourceRef;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		AudioSourceRef = this;
	}

	void Start()
	{
		AudioListener.volume = GetSoundStatus();
	}

	public int GetSoundStatus()
	{
		return PlayerPrefs.GetInt("SoundStatus", 1);
	}

	public void SetSoundStatus(int Status_)
	{
		PlayerPrefs.SetInt("SoundStatus", Status_);
		AudioListener.volume = Status_;
	}
}
