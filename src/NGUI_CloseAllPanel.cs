/*
 * Closes every object tagged "InGameMenu" on click, then opens up to two given panels. Null slots
 * are skipped.
 */
using UnityEngine;

public class NGUI_CloseAllPanel : MonoBehaviour 
{
	public GameObject OpenMenuPanel_01;
	public GameObject OpenMenuPanel_02;
	
	void OnClick()
	{
		GameObject[] HUD_InGame;
		HUD_InGame = GameObject.FindGameObjectsWithTag( "InGameMenu" );
		
		foreach ( GameObject HUD_Panel in HUD_InGame )
		{
			NGUITools.SetActive( HUD_Panel, false );
		}
		
		if( OpenMenuPanel_01 != null )
		NGUITools.SetActive( OpenMenuPanel_01, true );
		
		if( OpenMenuPanel_02 != null )
		NGUITools.SetActive( OpenMenuPanel_02, true );
	}
}
