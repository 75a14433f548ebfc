/*
 * Swaps one NGUI panel for another on click. It then applies one extra action picked in the
 * inspector: pausing or resuming play, asking the market labels to redraw, or saving the player
 * profile.
 */
using UnityEngine;

public class NGUI_ChangePanel : MonoBehaviour
{
	public GameObject ClosePanel;
	public GameObject OpenPanel;
	
	public enumChangeAddOption en_ChangeAddOption;
	public enum enumChangeAddOption
	{
	ADDITION_NO,
	SET_GAME_PAUSE,
	SET_GAME_CONTINUE,
	SET_ClOSE_MOONSHINE,
	SET_ClOSE_SELECT_CHARACTERS
	}
	void OnClick()
	{
		NGUITools.SetActive( ClosePanel, false );
		NGUITools.SetActive( OpenPanel, true );
		
		switch( en_ChangeAddOption )
		{
		case enumChangeAddOption.ADDITION_NO:
		break;
		
		// Time scale zero freezes time-driven motion while the pause panel is open.
		case enumChangeAddOption.SET_GAME_PAUSE:
			GameParameter.instace.pause = true;
			Time.timeScale = 0;
		break;
		
		case enumChangeAddOption.SET_GAME_CONTINUE:
			GameParameter.instace.pause = false;
			Time.timeScale = 1;
			
			// Resuming gives the cursor back to gameplay by locking and hiding it.
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		break;
		
		case enumChangeAddOption.SET_ClOSE_MOONSHINE:
			GameParameter.instace.iUpdateMarket = 1;
		break;
		
		case enumChangeAddOption.SET_ClOSE_SELECT_CHARACTERS:
			ProFile.SaveCurentPlayer();
			ProFile.SaveProFile();
		break;			
		}
	}
}
