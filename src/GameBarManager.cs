/*
 * Keeps the in-game top bar in step with the saved profile and the running game: score, coin
 * total, level number and life icons. Other code asks for a redraw by setting GameParameter's
 * iUpdateHut to 1. Update then redraws once and clears the flag. UpdateTopScores sets the flag as
 * well, so the whole bar refreshes on the next frame.
 */
using UnityEngine;
public class GameBarManager : MonoBehaviour 
{
	public static GameBarManager instance;
	
	public UILabel TopScoresLabel;
	public UILabel NumLevelLabel;
	public UILabel NumCoinsLabel;
	
	public UISprite[] uil_Life;
	private int iNumLifePos;
	public enumOpenPanel en_OpenPanel;
	public enumMemoryPanel en_MemoryPanel;
	
	public GameObject RootPanel_FerstLevel;
	public GameObject RootPanel_SecondLevel;
	
	void Start()
	{
		instance = this; 
		DontDestroyOnLoad( gameObject );
		// The icon count is read once here, so life icons added to the array later are never
		// updated.
		iNumLifePos = uil_Life.Length;
		
		en_OpenPanel = enumOpenPanel.PANEL_SELECT_DEFAULT;
		en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_NONE;

		UpdateTopScores();
	}
	
	void Update()
	{
		if( GameParameter.instace.iUpdateHut == 1 )
		{
			UpdateGameBar();
			GameParameter.instace.iUpdateHut = 0;
		}
	}
	public void UpdateGameBar() // UPDATE CURENT DATA
	{
		TopScoresLabel.text = ProFile.str_PlayerData.iScoress.ToString();
		// Shows the saved coins plus those picked up in the current run; for example, 300 saved
		// and 25 collected shows 325.
		int coins = ProFile.str_PlayerData.iCoins + GameParameter.instace.iCoins;
		
		NumCoinsLabel.text = coins.ToString();
		
		// The stored level index starts at zero, so index 0 is shown as "1".
		NumLevelLabel.text = (GameParameter.instace.iCurentLevel + 1).ToString();
		
		
		for( int i=0; i<iNumLifePos; i++ )
		{
			// Turns on the first iLifePoint icons; with 4 icons and 2 life points, icons 0 and 1
			// show and icons 2 and 3 hide.
			if( GameParameter.instace.iLifePoint > i )
				uil_Life[i].enabled = true;
			else
				uil_Life[i].enabled = false;
		}
	}
	public void UpdateTopScores()
	{
		TopScoresLabel.text = ProFile.str_PlayerData.iScoress.ToString();
		GameParameter.instace.iUpdateHut = 1;
	}
	
	public void SetGameBarData()
	{
		UpdateGameBar();
	}
}
