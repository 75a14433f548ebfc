/*
 * Closes a panel and reopens the menu level it came from, which GameBarManager records. A stored
 * second-level root wins over the first-level one. Each root is cleared once restored, so the next
 * close walks one level further back. Options and market panels also save the profile.
 */
using UnityEngine;

public class NGUI_ClosePanel : MonoBehaviour
{
	public GameObject ClosePanel;
	
	void OnClick()
	{
		NGUITools.SetActive( ClosePanel, false );
		
		if( GameBarManager.instance.RootPanel_SecondLevel != null )
		{
			NGUITools.SetActive( GameBarManager.instance.RootPanel_SecondLevel, true );
			// Clearing the slot makes the next close fall through to the first-level root.
			GameBarManager.instance.RootPanel_SecondLevel = null;
		}
		else
		if( GameBarManager.instance.RootPanel_FerstLevel != null )
		{
			NGUITools.SetActive( GameBarManager.instance.RootPanel_FerstLevel, true );
			GameBarManager.instance.RootPanel_FerstLevel = null;
		}
		
		switch( GameBarManager.instance.en_OpenPanel )
		{
		case enumOpenPanel.PANEL_SELECT_DEFAULT:
			break;
		
		case enumOpenPanel.PANEL_SELECT_OPTIONS:
			ProFile.SaveProFile();
			break;
		
		case enumOpenPanel.PANEL_SELECT_MARKET:
			ProFile.SaveCurentPlayer();
			ProFile.SaveProFile();
			break;
		}
	}
}
