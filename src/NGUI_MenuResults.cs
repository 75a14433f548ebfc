using UnityEngine;

/// <summary>
/// Results panel: books the level's result into the profile and shows the win or the lose part.
/// </summary>
public class NGUI_MenuResults : MonoBehaviour
{
	public UILabel BlocksLabel;
	public UILabel CoinsLabel;
	public UILabel ScoresLabel;
	public GameObject WinPanel;
	public GameObject LosePanel;

	public void ResetPanelMenuResults()
	{
		// Each destroyed block scores 1 plus the boost bought in the market.
		int iLevelScores = GameParameter.instace.iNeiNeutralizeBlocks * (1 + ProFile.str_PlayerData.iDifficult);
		GameParameter.instace.iScores += iLevelScores;
		ProFile.str_PlayerData.iCoins += GameParameter.instace.iCoins;
		ProFile.str_PlayerData.iScoress = GameParameter.instace.iScores;
		ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLifePoint;
		ProFile.str_PlayerData.iGameFail = GameParameter.instace.iGameFail;

		BlocksLabel.text = GameParameter.instace.iNeiNeutralizeBlocks.ToString();
		CoinsLabel.text = GameParameter.instace.iCoins.ToString();
		ScoresLabel.text = iLevelScores.ToString();

		NGUITools.SetActive(WinPanel, GameParameter.instace.iGameFail == 0);
		NGUITools.SetActive(LosePanel, GameParameter.instace.iGameFail != 0);

		ProFile.SaveCurentPlayer();
		ProFile.SaveProFile();
	}

	public void HidePanels()
	{
		NGUITools.SetActive(WinPanel, false);
		NGUITools.SetActive(LosePanel, false);
	}
}
