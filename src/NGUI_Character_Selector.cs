/*
 * Button relay to NGUI_ChangeLevel: mode 0 steps the list in iDirect's direction, and any other
 * mode selects the shown level.
 */
using UnityEngine;

public class NGUI_Character_Selector :  MonoBehaviour {
	
	public NGUI_ChangeLevel m_ChangeLevel;
	
	public int iDirect; // -1 left  1 right	
	public int iSelectOrBuy; // 0 Change Buttons 1 Select Buttons
	
	void OnClick()
	{
		if( iSelectOrBuy == 0 )
			m_ChangeLevel.ChangeLevel( iDirect );
		else
		    m_ChangeLevel.SelectLevel();
	}
}
