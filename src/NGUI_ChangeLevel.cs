/*
 * Runs the level picker. A left or right button steps through a wrapping list of level entries.
 * The chosen entry's name and description are copied into shared labels, and only its sprite is
 * shown. Locked levels hide the select button and show the lock text. Unlock state comes from
 * profile flags that are themselves raised from the completed-level count in Start. Buying a level
 * or selecting one writes the choice back to the profile and saves it.
 */
using UnityEngine;

/// <summary>
/// One inspector entry per level: its preview sprite, coin price and the labels whose text is
/// copied into the shared display.
/// </summary>
[System.Serializable]
public class NGUI_Levelslist // Class Levels
{
    public UISprite NGUI_LevelSprite;
    public int 		iLevelCost;	
    public UILabel 	LCharName;
    public UILabel 	LCharDescr;
}

public class NGUI_ChangeLevel :  MonoBehaviour 
{
	public UILabel LLevelName;
	public UILabel LLevelDescr;
	public UILabel LLevelLock;
	public GameObject BottomSelectLevel;
	
	public NGUI_Levelslist[] m_NGUI_Levelslist; // Levels settings

	/// <summary>
	/// Per-level lock table that runs parallel to m_NGUI_Levelslist, where 1 means playable and 0
	/// means locked.
	/// </summary>
	private int[] 	iEnableLevels;
	private int 	iNumLevels;
	private int 	iCurentLevels;
	
	private int 	iUpdateHud = 1;
	
	void Start()
	{
		iNumLevels = m_NGUI_Levelslist.Length;
		iEnableLevels = new int[ iNumLevels ];
		
		// Completed count raises the stored unlock flags; for example, a count of 2 sets flags 01
		// and 02, which open list entries 1 and 2.
		if( ProFile.str_PlayerData.iCompliteLevel > 0 )
		ProFile.str_PlayerData.iUnlockLevel_01 = 1;
		if( ProFile.str_PlayerData.iCompliteLevel > 1 )
		ProFile.str_PlayerData.iUnlockLevel_02 = 1;
		if( ProFile.str_PlayerData.iCompliteLevel > 2 )
		ProFile.str_PlayerData.iUnlockLevel_03 = 1;
		
		
		// The first level is always playable, whatever the profile says.
		iEnableLevels[0] = 1;
		
		CheckEnableLevel();
		for( int i=0; i<iNumLevels; i++ )
		{
			m_NGUI_Levelslist[i].NGUI_LevelSprite.enabled = false;
		}
		// Starts the picker on the level last stored as current, so that index must be inside the
		// list.
		iCurentLevels = ProFile.str_PlayerData.iCurentLevel;
		
		SetNextLevel();
		
	}
	
	void Update()
	{
	if( iUpdateHud == 1 )
		{
			iUpdateHud = 0;
		}
	}
//CHANGE
	public void ChangeLevel( int iDirect )
	{
		// Any value other than -1 steps forward; both directions wrap, so from 0 going left lands
		// on the last entry.
		if (iDirect == -1) 
		{
			iCurentLevels --;
			
			if (iCurentLevels < 0)
			{
				iCurentLevels = iNumLevels - 1;
			}
		}
		else 
		{
			iCurentLevels ++;
			
			if (iCurentLevels == iNumLevels)
			{
				iCurentLevels = 0;
			}
		}
		
		SetNextLevel();
	}
	void SetNextLevel()
	{
		for( int i=0; i<iNumLevels; i++ )
		{
			m_NGUI_Levelslist[i].NGUI_LevelSprite.enabled = false;
		}
		
		LLevelName.text = m_NGUI_Levelslist[iCurentLevels].LCharName.text;
		LLevelDescr.text = m_NGUI_Levelslist[iCurentLevels].LCharDescr.text;
		
		m_NGUI_Levelslist[iCurentLevels].NGUI_LevelSprite.enabled = true;
		
		// A locked level keeps its description visible and offers no select button.
		if( iEnableLevels[iCurentLevels] == 0 ) // Is LOCK
		{
			LLevelLock.enabled = true;
			BottomSelectLevel.SetActive(false);
			LLevelDescr.enabled = true;
		}
		else
		{
			LLevelLock.enabled = false;
			
			// The select button is hidden when the shown level is already the current one, so
			// there is nothing to switch to.
			if( ProFile.str_PlayerData.iCurentLevel == iCurentLevels )
			{
				BottomSelectLevel.SetActive(false);
			}
			else
			BottomSelectLevel.SetActive(true);
			
			LLevelDescr.enabled = false;
		}

		iUpdateHud = 1;
	}
	
	public void BuyLevel()
	{
		
		// The purchase needs at least the full price; on success the level is unlocked in this
		// picker's table and made current, then the profile is saved.
		if( ProFile.str_PlayerData.iCoins >= m_NGUI_Levelslist[iCurentLevels].iLevelCost  )
		{
			ProFile.str_PlayerData.iCoins = ProFile.str_PlayerData.iCoins - m_NGUI_Levelslist[iCurentLevels].iLevelCost;
			
			iEnableLevels[iCurentLevels] = 1;
			ProFile.str_PlayerData.iCurentLevel = iCurentLevels;
			
			ProFile.SaveCurentPlayer();
			ProFile.SaveProFile();
		}
		
		iUpdateHud = 1;
	}
	
	public void SelectLevel()
	{
		ProFile.str_PlayerData.iCurentLevel = iCurentLevels;
		GameParameter.instace.Reset();
		
		ProFile.SaveCurentPlayer();
		ProFile.SaveProFile();
	}
	
	/// <summary>
	/// Writes indices 1 to 3 directly, so the list must have at least four entries whenever those
	/// flags are set.
	/// </summary>
	public void CheckEnableLevel() // Check lock\unlock levels
	{
		if( ProFile.str_PlayerData.iUnlockLevel_01 == 1 )
		{
			iEnableLevels[1] = 1;
		}
		
		if( ProFile.str_PlayerData.iUnlockLevel_02 == 1 )
		{
			iEnableLevels[2] = 1;
		}
		
		if( ProFile.str_PlayerData.iUnlockLevel_03 == 1 )
		{
			iEnableLevels[3] = 1;
		}
	}
}
