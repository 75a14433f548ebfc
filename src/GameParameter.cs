/*
 * Holds the session state shared through the static instace: lives, score, ball and bat settings,
 * level progress, enemy and bonus counters, and the global z shift that EnvironManager slides
 * along. Awake loads the profile and fills the session from it. Reset starts a run from the saved
 * profile, and ResetNextLevel prepares the step to the following level.
 */
using UnityEngine;

public class GameParameter : MonoBehaviour {
public static GameParameter instace;
	
	public Resolution[] resolutions;
	public bool bReadyToPlay = true;
	public bool pause;
	public bool isPlaying;
	public int iLaunchLife = 4;
	
	public float fBatReturnTime = 0;
	public bool bBatReturn;
	public int iMegaBall = 0;
	public bool bUseBigBall = true;
	public float fBallSpeed = 10;
	public int iCurentBat = 2;
	public float fBallSize = 0.4f;
	public float fLevelStepZ;

	public int iLifePoint = 4;
	public int iScores = 0;
	public int iBallCounter = 0;

	public int iCurentLevel = 0;
	public int iCompliteLevelCounter = 0;
	public int iEnemyCounter = 0;
	public Vector3 vGlobalShift = Vector3.zero;
    

	public Vector3 vBatGlobalPos = Vector3.zero;
	public int iNeiNeutralizeBlocks = 0;
	public float fNextShiftPoint = 0;
	public int  iCoins = 0;
	public int iGhostCounter = 0;
	public int  iGameFail = 0;
	public enumGameMode  en_GameMode;
	[HideInInspector]
	public int iUpdateHut; 
	[HideInInspector]
	public int iUpdateMarket;
	[HideInInspector]
	public int iZeroRezultData;

	
	void  Awake()
	{
		instace = this;
		// The profile is loaded before Reset, which reads its level, lives and score.
		ProFile.LoadProFile(iLaunchLife);
		pause = false;
        isPlaying = false;
        iLifePoint = iLaunchLife;
        iCurentLevel = 0;
        iCoins = 0;
        iCompliteLevelCounter = 0;
        iGameFail = 0;
        Reset();
		Localization.language = "DE";
		resolutions = Screen.resolutions;
	}
	
	
	void  Start()
	{
	 
	}
	
	public void  Reset()
	{
		pause = false;
		isPlaying = false;
		iLifePoint = iLaunchLife;
		iCurentLevel = ProFile.str_PlayerData.iCurentLevel;
		// The shift is placed directly at the saved level, e.g. level 3 with fLevelStepZ 50 gives
		// z 150. fNextShiftPoint matches it, so no slide is pending.
		vGlobalShift.z = fLevelStepZ * iCurentLevel;
        fNextShiftPoint = vGlobalShift.z;
		iCoins = 0;
		iCompliteLevelCounter = 0;
		iScores = 0;
		// Saved progress, lives and score are restored only if the profile records no failed game;
		// otherwise the launch values set above remain.
		if (ProFile.str_PlayerData.iGameFail == 0) {
			iCompliteLevelCounter = ProFile.str_PlayerData.iCompliteLevel;
			iLifePoint = ProFile.str_PlayerData.iCurentLife;
			iScores = ProFile.str_PlayerData.iScoress;
		}
		iNeiNeutralizeBlocks = 0;
		iCurentBat = 2;
		iBallCounter = 0;
		iEnemyCounter = 0;
		iGhostCounter = 0;
		fBatReturnTime = 0;
		bBatReturn = true;
		iUpdateHut = 1;
	}
	
	public void  ResetNextLevel()
	{
		pause = false;
		isPlaying = false;
		iCompliteLevelCounter = ProFile.str_PlayerData.iCompliteLevel;
		iCurentLevel = ProFile.str_PlayerData.iCurentLevel;
		// Lives and score carry over, and only the target shift moves one step ahead of the
		// current one.
		fNextShiftPoint = vGlobalShift.z + fLevelStepZ;
		iCoins = 0;
		iNeiNeutralizeBlocks = 0;
		iGameFail = 0;
		fBatReturnTime = 0;
		bBatReturn = true;
		iEnemyCounter = 0;
		iGhostCounter = 0;
	}
	
	void  Update()
	{
	}
	
	public void  Pause(bool isPause)
	{
	    // Only the flag changes here; EnvironManager sets Time.timeScale itself.
	    pause = isPause;	 
	}
	
	public void  Resume()
	{
	    pause = false;
	}
}
