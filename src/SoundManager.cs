using UnityEngine;

/// <summary>
/// Plays the clip of GameManager's sound state. Clips are loaded from Resources "Sounds/" + the
/// state's name.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager> {

	private AudioSource audioSource;

	void Awake()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
	}//	END Awake.

	/// <summary>
	/// Plays nothing when sound is off, for NONE, or when the state has no clip.
	/// </summary>
	public void PlaySound()
	{
		GameManager.SoundState state = GameManager.Instance.GetSoundState();
		if (!UserPrefs.isSoundEnabled || state == GameManager.SoundState.NONE)
		{
			return;
		}
		AudioClip clip = Resources.Load("Sounds/" + state) as AudioClip;
		if (clip)
		{
			audioSource.PlayOneShot(clip);
		}
	}//	END PlaySound.

}//	END SoundManager.
