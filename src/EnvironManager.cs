/*
 * Runs the level flow as a state machine over en_EnvironState. It builds each level's template,
 * slides the shared global shift forward once the previous template's door opens, watches the
 * enemy count during play, handles pause, and moves to results on a win or a loss. WinGame and
 * LoseGame record progress in ProFile and call GameParameter resets. RelodEnviron then places the
 * next template, and the MOVE state finishes the transition by discarding the old one. At most two
 * templates are tracked: the current one and the one being left.
 */
using UnityEngine;

public class EnvironManager : MonoBehaviour {

	public static EnvironManager instace;
    public GameObject[] m_TemplPrefabList;
    public GameObject[] m_BlocksPrefabList;
    public int iNumSubLevels = 0;
	public enumEnvironState  en_EnvironState; 
	public GameObject m_CurentTempl = null;
	public GameObject m_WasteTempl = null;
	public GameObject HelpMenuPanel;
	public GameObject ResultMenuPanel;
	public GameObject EndingMenuPanel;
	public GameObject EndingMenuPause;
	public GameObject HudMenuPause;
	public GameObject Panel_DemoMode;
	public BatManager m_BatManager;

	//Menu Controll
	private float fWinTimeCounter = 0;
	/// <summary>
	/// Set by WinGame when the last level is passed. The MOVE state then ends in the win screen
	/// instead of play.
	/// </summary>
	public bool b_GameWinner = false;
	public bool b_DemoComplete = false;
	private bool b_StopMusic = false;

	void Start () {
	    // GameParameter.instace must already exist, which holds when its Awake has run before this
	    // Start.
	    instace = this;
        // Integer division, e.g. 36 block prefabs over 6 templates gives 6 sub-levels per
        // template. It must come out nonzero, because RelodEnviron divides by it.
        iNumSubLevels = m_BlocksPrefabList.Length / m_TemplPrefabList.Length;
		GameParameter.instace.Reset();
		Init();
        RelodEnviron();
	}
	
	void Update () {
		switch (en_EnvironState)  {
			case enumEnvironState.ENVIRON_INTRO :
				////////------------- DEMO PLAY--------------//////////
                break;

			case enumEnvironState.ENVIRON_INTRO_RESET :
                en_EnvironState = enumEnvironState.ENVIRON_INTRO;
                break;

			case enumEnvironState.ENVIRON_SHOW_INTRO :
				// The help panel and the first ball only appear once GameParameter reports it is
				// ready.
				if (GameParameter.instace.bReadyToPlay) {
					NGUITools.SetActive(HelpMenuPanel, true);
					en_EnvironState = enumEnvironState.ENVIRON_PLAY;
					m_BatManager.SetNewGlueBall();
				}
				break;
			
            ////////------------- START PLAY--------------//////////
            case enumEnvironState.ENVIRON_START :
                break;

            case enumEnvironState.ENVIRON_START_RESET :
                break;

         ////////------------- MOVE PLAY--------------//////////

            case enumEnvironState.ENVIRON_MOVE :
				// The slide waits until the outgoing template's door is open. It then advances 10
				// units per second until it passes fNextShiftPoint, where it is clamped.
				if (m_WasteTempl.GetComponent<TemplManager>().bDoorOpen) {
					if (GameParameter.instace.vGlobalShift.z < GameParameter.instace.fNextShiftPoint) {
						GameParameter.instace.vGlobalShift.z += 10 * Time.deltaTime;
					}
					if (GameParameter.instace.vGlobalShift.z > GameParameter.instace.fNextShiftPoint) {
						GameParameter.instace.vGlobalShift.z = GameParameter.instace.fNextShiftPoint;
						// Arrival hands control to the player: the cursor is locked, a new ball is
						// spawned, the HUD refresh flag is set and the new template's enemies are
						// counted.
						if (! b_GameWinner)  {
							en_EnvironState = enumEnvironState.ENVIRON_PLAY;
							Cursor.lockState = CursorLockMode.Locked;
							Cursor.visible = false;
							m_BatManager.SetNewGlueBall();
							GameParameter.instace.isPlaying = true;
							GameParameter.instace.iUpdateHut = 1;
							m_CurentTempl.GetComponent<TemplManager>().EnemyCount();
							NGUITools.SetActive(HudMenuPause, true);
						} else {
							en_EnvironState = enumEnvironState.ENVIRON_WIN;
							NGUITools.SetActive(EndingMenuPanel, true);
							NGUITools.SetActive(HudMenuPause, false);
						}
						// The outgoing template is discarded in both outcomes, so RelodEnviron can
						// later adopt the current one as the next template to leave.
						if (m_WasteTempl != null)  {
							Destroy(m_WasteTempl);
						}
						m_WasteTempl = null;
						Music.instance.CheckLevelMusic();
					}
				}
				break;
			
        ////////------------- PLAY--------------//////////

            case enumEnvironState.ENVIRON_PLAY  :
                // Below two counted enemies the level counts as cleared. Music switches to ambient
                // once, and after 2 more seconds of game time the rest are removed and WinGame
                // moves the state away from PLAY.
                if (GameParameter.instace.iEnemyCounter < 2)
                {
                    if (!b_StopMusic)
                    {
                        b_StopMusic = true;
                        Music.instance.PlayMusic(enumMusikType.MUSIK_AMBIENT_01, enumMusikType.MUSIK_NULL);
                    }
                    fWinTimeCounter += Time.deltaTime;
                    if (fWinTimeCounter > 2.0f)
                    {
                        DeleteAllEnemy();
                        b_StopMusic = false;
                        WinGame();
                    }
                }
                // Both buttons must go down in the same frame to force a win.
                if (Input.GetButtonDown("Jump") && Input.GetButtonDown("f7"))				{
					WinGame();
				}
                if (Input.GetButtonDown ("Cancel")) {
					// Update keeps running while Time.timeScale is 0, so Cancel still works during
					// pause. Resuming needs the pause menu to be open, and the win timer stands
					// still because deltaTime is 0.
					if (GameParameter.instace.pause) {
						if (NGUITools.GetActive(EndingMenuPause)) {
							NGUITools.SetActive(EndingMenuPause, false);
							NGUITools.SetActive(HudMenuPause, true);
							Cursor.lockState = CursorLockMode.Locked;
							Cursor.visible = false;
							GameParameter.instace.pause = false;
							Time.timeScale = 1f;
						}
					} else {
						NGUITools.SetActive(EndingMenuPause, true);
						NGUITools.SetActive(HudMenuPause, false);
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
						GameParameter.instace.pause = true;
						Time.timeScale = 0f;
					}
				}
                break;
			
			case enumEnvironState.ENVIRON_LOOSE :
				break;

            case enumEnvironState.ENVIRON_WIN :
				break;
			default : 
			break;
		}
	}
	public void  Init()
	{
	}

	
	public void  SetWinLevel()
	{
		RelodEnviron();
	}
	
	
	public void  SetLoseLevel()
	{
		RelodEnviron();
	}
	
	public void  WinGame()
	{
		NGUITools.SetActive(HudMenuPause, false);
		SoundManager.instance.PlaySound(enumSoundType.Sound_WIN_GAME);
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		GameParameter.instace.isPlaying = false;
		GameParameter.instace.pause = true;
		// The finished level is recorded and the current level advanced. Reaching 6, 12, 18, 24,
		// 30 or 36 unlocks the next group, e.g. finishing level 5 sets iUnlockLevel_02.
		ProFile.str_PlayerData.iCompliteLevel = ProFile.str_PlayerData.iCurentLevel;
		ProFile.str_PlayerData.iCurentLevel += 1;
		if (ProFile.str_PlayerData.iCurentLevel == 6)  {
			ProFile.str_PlayerData.iUnlockLevel_02 = 1;
		}
		if (ProFile.str_PlayerData.iCurentLevel == 12)  {
			ProFile.str_PlayerData.iUnlockLevel_03 = 1;
		}
        if (ProFile.str_PlayerData.iCurentLevel == 18)
        {
            ProFile.str_PlayerData.iUnlockLevel_04 = 1;
        }
        if (ProFile.str_PlayerData.iCurentLevel == 24)
        {
            ProFile.str_PlayerData.iUnlockLevel_05 = 1;
        }
        if (ProFile.str_PlayerData.iCurentLevel == 30)
        {
            ProFile.str_PlayerData.iUnlockLevel_06 = 1;
        }
        if (ProFile.str_PlayerData.iCurentLevel == 36)
        {
            ProFile.str_PlayerData.iUnlockLevel_07 = 1;
        }
		GameParameter.instace.iGameFail = 0;
        // The last level's index marks the end of the game.
        if (ProFile.str_PlayerData.iCurentLevel == m_BlocksPrefabList.Length - 1)
        {
            b_GameWinner = true;
			ProFile.str_PlayerData.iGameWiner = 1;
		} else {
			b_GameWinner = false;
		}

		// ResetNextLevel below reads the advanced level from ProFile and sets fNextShiftPoint one
		// step ahead, where RelodEnviron will place the next template.
		CleanCurentLevel();
		en_EnvironState = enumEnvironState.ENVIRON_REZULTS;
		NGUITools.SetActive(ResultMenuPanel, true);
		ResultMenuPanel.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
		GameParameter.instace.ResetNextLevel();

		// After the final level, the profile restarts at level 0 with full life and is saved.
		if (b_GameWinner) {
			ProFile.str_PlayerData.iCurentLife = GameParameter.instace.iLaunchLife;
            ProFile.str_PlayerData.iCurentLevel = 0;
			ProFile.str_PlayerData.iCompliteLevel = ProFile.str_PlayerData.iCurentLevel;
			ProFile.SaveCurentPlayer();
			ProFile.SaveProFile();
		}

	}
	
	public void  LoseGame()
	{
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		SoundManager.instance.PlaySound(enumSoundType.SOUND_LOOSE_GAME_01);
		SoundManager.instance.PlaySound(enumSoundType.SOUND_LOOSE_GAME_02);
		GameParameter.instace.isPlaying = false;
		GameParameter.instace.pause = true;
		// iGameFail stays 1 through GameParameter.Reset, which does not clear it, so the next
		// RelodEnviron skips the slide and resets the flag. Reset also sees profile level 0 and
		// puts the global shift back to 0.
		ProFile.str_PlayerData.iCurentLevel = 0;
		GameParameter.instace.iGameFail = 1;
		CleanCurentLevel();
		en_EnvironState = enumEnvironState.ENVIRON_LOOSE;
		// A pending demo-complete flag shows the demo panel once, instead of the results panel.
		if (b_DemoComplete)  {
			NGUITools.SetActive(Panel_DemoMode, true);
			b_DemoComplete = false;
		} else {
			NGUITools.SetActive(ResultMenuPanel, true);
		}
		ResultMenuPanel.GetComponent<NGUI_MenuResults>().HidePanels();
		ResultMenuPanel.GetComponent<NGUI_MenuResults>().ResetPanelMenuResults();
		GameParameter.instace.Reset();
	}
	
	public void  RelodEnviron()
	{	
		// Example with 6 sub-levels: level 13 uses template 13 / 6 = 2.
		int  iCurentTemplID = GameParameter.instace.iCurentLevel / iNumSubLevels;
		GameParameter.instace.iEnemyCounter = 0;
		fWinTimeCounter = 0;
		// The current template becomes the one to leave, unless an older one is still waiting to
		// be removed.
		if (m_WasteTempl == null)  {
			m_WasteTempl = m_CurentTempl;
		}
        // The new template is placed at fNextShiftPoint, which after a win is one level step
        // beyond the present shift.
        m_CurentTempl = Instantiate(m_TemplPrefabList[iCurentTemplID], new Vector3(0, 0, GameParameter.instace.fNextShiftPoint), Quaternion.identity);
		// After a win with an earlier template present, the view slides to the new one. Otherwise,
		// at startup or after a loss, the state goes straight to an intro or start state and the
		// failure flag is cleared.
		if (m_WasteTempl != null && GameParameter.instace.iGameFail == 0) {
			en_EnvironState = enumEnvironState.ENVIRON_MOVE;
			m_WasteTempl.GetComponent<TemplManager>().OpenDoor();
		} else {
            if (GameParameter.instace.iCurentLevel == 0)
            {
                en_EnvironState = enumEnvironState.ENVIRON_INTRO_RESET;
			} else {
				en_EnvironState = enumEnvironState.ENVIRON_START_RESET;
			}
		    GameParameter.instace.iGameFail = 0;
        }
	}
	
	public void  DeleteOldTempl()
	{
		if (m_WasteTempl != null)  {
			Destroy(m_WasteTempl);
		}
		m_WasteTempl = null;
	}
	
	public void  DeleteAllTempl()
	{
		if (m_WasteTempl != null)  {
			Destroy(m_WasteTempl);
		}
		m_WasteTempl = null;
		if (m_CurentTempl != null)  {
			Destroy(m_CurentTempl);
		}
		m_CurentTempl = null;
	}
	
	public void  CleanCurentLevel()
	{
		// Balls are deleted only when any are counted. Bonuses, spells and the bat are always
		// reset.
		if (GameParameter.instace.iBallCounter != 0)  {
			m_BatManager.DeleteAllBall();
		}
		GameParameter.instace.bBatReturn = true;
		m_BatManager.DeleteAllBonus();
		m_BatManager.DeleteAllSpell();
		m_BatManager.ResetBat();
	}
	
	public void DeleteAllEnemy()  {
		// Objects are destroyed directly, so BlockProcessor's bonus drops and counter updates do
		// not run for them. Objects tagged Explosive are removed without an effect.
		GameObject[] EnemyList = GameObject.FindGameObjectsWithTag("Enemy"); 
		foreach (GameObject EnemyCurent in EnemyList) 	{
			if (EnemyCurent != null)  {
				Vector3 vCurentPosBLock = new Vector3(EnemyCurent.transform.position.x, EnemyCurent.transform.position.y + 0.51f, EnemyCurent.transform.position.z);
				EffectManager.instace.InitEffect(EnumEffectType.BLOCK_EXPLODE, vCurentPosBLock);
				GameObject.Destroy(EnemyCurent);
			}
		}
        EnemyList = GameObject.FindGameObjectsWithTag("Explosive");
        foreach (GameObject EnemyCurent in EnemyList)
        {
            if (EnemyCurent != null)
            {
                GameObject.Destroy(EnemyCurent);
            }
        }
    }

	public void  ChangeSensitivity()
	{
		m_BatManager.ChangeSensitivity(ProFile.str_ProFileData.OPTONS_Sensitivity);
	}
}
