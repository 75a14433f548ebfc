using UnityEngine;

/// <summary>
/// Plays the music; m_MusikList is ordered like enumMusikType.
/// </summary>
public class Music : MonoBehaviour
{
	public static Music instance;
	public AudioClip[] m_MusikList;
	public AudioSource m_AudioSource;
	private enumMusikType en_CurentMusik = enumMusikType.MUSIK_NULL;
	private enumMusikType en_NextMusik = enumMusikType.MUSIK_NULL;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// The first track played once; the next one loops from here on.
		if (en_NextMusik != enumMusikType.MUSIK_NULL && !m_AudioSource.isPlaying) {
			PlayMusic(en_NextMusik, enumMusikType.MUSIK_NULL);
		}
	}

	/// <summary>
	/// MUSIK_NULL as the first track stops the music; with no next track the first one loops.
	/// </summary>
	public void PlayMusic(enumMusikType en_FirstMusik, enumMusikType en_SecondMusik)
	{
		m_AudioSource.Stop();
		en_CurentMusik = en_FirstMusik;
		en_NextMusik = en_SecondMusik;
		if (en_FirstMusik != enumMusikType.MUSIK_NULL) {
			m_AudioSource.clip = m_MusikList[(int)en_FirstMusik];
			m_AudioSource.loop = (en_SecondMusik == enumMusikType.MUSIK_NULL);
			m_AudioSource.Play();
		}
	}

	public void CheckLevelMusic()
	{
		if (en_CurentMusik != enumMusikType.MUSIK_THEME_1 || !m_AudioSource.isPlaying) {
			PlayMusic(enumMusikType.MUSIK_THEME_1, enumMusikType.MUSIK_NULL);
		}
	}
}
