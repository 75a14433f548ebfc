using UnityEngine;

/// <summary>
/// Plays the game's sounds; m_SoundList is ordered like enumSoundType.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	public AudioClip[] m_SoundList;
	private AudioSource m_AudioSource;

	void Awake()
	{
		instance = this;
		m_AudioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(enumSoundType en_SoundType)
	{
		m_AudioSource.PlayOneShot(m_SoundList[(int)en_SoundType]);
	}
}
