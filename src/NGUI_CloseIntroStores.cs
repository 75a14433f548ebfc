/*
 * Closes an intro story panel on click. Chapters 0 and 1 hide the panel and switch the environment
 * to its danger state, while chapter 2 changes nothing. The sound plays for every chapter.
 */
using UnityEngine;

public class NGUI_CloseIntroStores : MonoBehaviour
{
	public GameObject CloseMenuPanel;
	
	public int iIntroStoryChapter; // Change Switch
	
	void OnClick()
	{
		QuickStart();
	}
	
	public void QuickStart()
	{
		switch( iIntroStoryChapter )
		{
		case 0:
			if( CloseMenuPanel != null )
			NGUITools.SetActive( CloseMenuPanel, false );
			EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_SHOW_DANGER;
		break;
		
		case 1:
			if( CloseMenuPanel != null )
			NGUITools.SetActive( CloseMenuPanel, false );
			EnvironManager.instace.en_EnvironState = enumEnvironState.ENVIRON_SHOW_DANGER;
		break;
		
		case 2:
		break;		
		}
		
		SoundManager.instance.PlaySound( enumSoundType.SOUND_GET_ANH ); //Sound
	}
}
