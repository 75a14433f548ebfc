/*
 * Starts play from the help panel. It swaps the panels, skipping empty slots, and marks the game
 * as playing. It then locks and hides the cursor and starts the first theme track.
 */
using UnityEngine;

public class NGUI_CloseHelp : MonoBehaviour // QUICK START GAME BUTTON (In help panel)
{
	public GameObject CloseMenuPanel;
	public GameObject OpenMenuPanel_1;
	public GameObject OpenMenuPanel_2;
	
	void OnClick()
	{
		QuickStart();
	}
	
	public void QuickStart()
	{
		if( CloseMenuPanel != null )
		NGUITools.SetActive( CloseMenuPanel, false );
		
		if( OpenMenuPanel_1 != null )
		NGUITools.SetActive( OpenMenuPanel_1, true );
		
		if( OpenMenuPanel_2 != null )
		NGUITools.SetActive( OpenMenuPanel_2, true );
		
		GameParameter.instace.isPlaying = true;
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;	
		
		Music.instance.PlayMusic( enumMusikType.MUSIK_THEME_1, enumMusikType.MUSIK_NULL );
	}
}
