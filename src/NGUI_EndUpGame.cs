/*
 * Ends a round from a button, in one of two ways. Going to the main menu clears the level and
 * resets the game parameters. It rebuilds the environment and leaves the game paused and not
 * playing, then swaps the panels and starts the menu music. Opening the results applies a win or a
 * loss based on iGameFail, refreshes the top bar and opens the result panels. A win also opens the
 * third panel.
 */
using UnityEngine;

public class NGUI_EndUpGame : MonoBehaviour
{
	public GameObject CloseMenuPanel_01;
	public GameObject CloseMenuPanel_02;
	public GameObject OpenMenuPanel_01;
	public GameObject OpenMenuPanel_02;
	public GameObject OpenMenuPanel_03;
	public AdMob_Banner m_AdMob_Banner;
	
	public enumEndUpGame en_EndUpGame;
	public enum enumEndUpGame
	{
		END_UP_MAIN_MENU,
		END_UP_RESULT_PANEL,
		END_UP_GAME_WIN_PANEL
	}
	
	void OnClick()
	{
		switch( en_EndUpGame )
		{
		case enumEndUpGame.END_UP_MAIN_MENU:
			GameParameter.instace.en_GameMode = enumGameMode.GAME_MODE_NORMAL;
			
			EnvironManager.instace.CleanCurentLevel();
			
			if( GameParameter.instace.iGameFail == 0 )
			{
				GameParameter.instace.Reset();
			}
			else
			{
				GameParameter.instace.Reset();
			}

			// The fail flag is set after the reset, so the menu state starts out marked as failed.
			GameParameter.instace.iGameFail = 1;
			
			EnvironManager.instace.DeleteAllTempl();
			EnvironManager.instace.RelodEnviron();
			GameParameter.instace.pause = true;
			GameParameter.instace.isPlaying = false;
			
			// Returns time to normal speed in case a pause set it to zero; the paused state is
			// kept only in the flag.
			Time.timeScale = 1;
		
			GameBarManager.instance.UpdateTopScores();
			if( CloseMenuPanel_01 != null )
			NGUITools.SetActive( CloseMenuPanel_01, false );
			
			if( CloseMenuPanel_02 != null )
			NGUITools.SetActive( CloseMenuPanel_02, false );
			
			if( OpenMenuPanel_01 != null )
			NGUITools.SetActive( OpenMenuPanel_01, true );
			
			if( OpenMenuPanel_02 != null )
			NGUITools.SetActive( OpenMenuPanel_02, true );
			
			Music.instance.PlayMusic( enumMusikType.MUSIK_MENU, enumMusikType.MUSIK_NULL );
		break;
		
		case enumEndUpGame.END_UP_RESULT_PANEL:
			Time.timeScale = 1;
			// iGameFail 0 counts as a win; any other value takes the losing branch.
			if( GameParameter.instace.iGameFail == 0 )
			{
				EnvironManager.instace.SetWinLevel();
				
				if( OpenMenuPanel_03 != null )
				NGUITools.SetActive( OpenMenuPanel_03, true );
				
			}
			else
			{
				EnvironManager.instace.SetLoseLevel();
				EnvironManager.instace.DeleteOldTempl();
				
				if( CloseMenuPanel_02 != null )
				NGUITools.SetActive( CloseMenuPanel_02, false );
				
				if( OpenMenuPanel_01 != null )
				NGUITools.SetActive( OpenMenuPanel_01, true );
				
				Music.instance.PlayMusic( enumMusikType.MUSIK_MENU, enumMusikType.MUSIK_NULL );
			}
			
			// Redraws the bar directly, and UpdateTopScores also sets the flag, so GameBarManager
			// redraws again on its next frame.
			GameBarManager.instance.SetGameBarData();
				GameBarManager.instance.UpdateGameBar();
				
			GameBarManager.instance.UpdateTopScores();
			if( CloseMenuPanel_01 != null )
			NGUITools.SetActive( CloseMenuPanel_01, false );
			
			if( OpenMenuPanel_02 != null )
			NGUITools.SetActive( OpenMenuPanel_02, true );
		break;
		}
	}
}
