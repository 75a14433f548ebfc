// One short test a job of ../shared/JOBS.md, each through the example's scene and commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the fresh scene and seeded random state that the base constructor sets up.
/// Sounds are read from the captured console, where a played sound appears as a "play: NAME" line
/// and looping music adds " (loop)".
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void Job01_StartPlacesTheSavedLevelsRoomShowsTheTopBarAndSpinsTheIntro()
	{
		Assert.Equal(0f, Find("Room_0").transform.position.z);
		// The three labels hold scores, coins and level. The level label shows 1 for saved level
		// 0, and Job18 shows 2 for level 1, so it displays the level index plus one.
		Assert.Equal("0 0 1", Get<UILabel>("Top_Scores").text + " " + Get<UILabel>("Top_Coins").text + " " + Get<UILabel>("Top_Level").text);
		// Four enabled life icons are the starting count, and Job10 expects it to drop to three
		// after one lost ball.
		Assert.Equal(4, GameBarManager.instance.uil_Life.Count(s => s.enabled));
		Run("frames 30");
		Assert.Equal(enumEnvironState.ENVIRON_INTRO, Environ.en_EnvironState);
		// Thirty frames into the intro the pivot has turned to about five degrees around y; the
		// range allows for float drift.
		Assert.InRange(Find("IntroPivot").transform.eulerAngles.y, 4.5f, 5.5f);
	}

	[Fact]
	public void Job02_IntroRunsTheDangerSequenceThenTheCameraMoveThenTheHelpPanelWithAGluedBall()
	{
		// 260 frames after the story button cover both door sounds but stop before the camera move
		// ends. The 310 frames in the next step finish it.
		Run("frames 30", "click IntroStory_Button", "frames 260");
		// Removing carriage returns lets the pattern work with either line ending. The pattern
		// needs the closing-door sound before the temple-door sound.
		Assert.Matches("play: SOUND_CLOSE_STONE_DOOR\n(.|\n)*play: SOUND_TEMPL_DOOR_01", Printed().Replace("\r", ""));
		Assert.Equal(enumEnvironState.ENVIRON_SHOW_INTRO, Environ.en_EnvironState);
		Assert.Equal(-4.6f, Find("IntroCloseDoor").transform.position.y);
		Assert.True(Find("IntroOpenDoor").transform.position.y > 2);
		Run("frames 310");
		Assert.Equal(enumEnvironState.ENVIRON_PLAY, Environ.en_EnvironState);
		// The camera must land exactly on the GameView marker, not just near it.
		Assert.Equal(Find("GameView").transform.position, Find("MainCamera").transform.position);
		Assert.True(Find("Panel_Help").activeSelf);
		// The glued ball sits 0.5 ahead of the bat on z.
		Assert.Equal(Find("Bat").transform.position + new Vector3(0, 0, 0.5f), Find("Ball").transform.position);
	}

	[Fact]
	public void Job03_QuickStartSwapsThePanelsAndPlaysTheTheme()
	{
		Play();
		// A null from Find means the help panel is no longer active, the same check the other
		// tests use for hidden panels.
		Assert.Null(Find("Panel_Help"));
		Assert.True(Find("Panel_Hud").activeSelf);
		Assert.True(Game.isPlaying);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Contains("play: MUSIK_THEME_1 (loop)", Printed());
	}

	[Fact]
	public void Job04_TheBatFollowsTheMouseAndFire1LaunchesTheBallThatBounces()
	{
		Play();
		// With the default sensitivity, "mouse 2" puts the bat at x 2.
		Run("mouse 2", "frames 1");
		Assert.Equal(2f, Game.vBatGlobalPos.x);
		ProFile.str_ProFileData.OPTONS_Sensitivity = 0.5f;
		// ChangeSensitivity is called after the profile value is set so that the new 0.5 is taken
		// up. The expected x of 1 fits a move of -2 scaled by 0.5, starting from x 2.
		Run("call EnvironManager ChangeSensitivity", "mouse -2", "frames 1");
		Assert.Equal(1f, Find("Bat").transform.position.x);
		Run("press Fire1", "frames 30");
		Assert.InRange(Find("Ball").transform.position.z, 7f, 8f);
		// After the back-wall hit the ball lies between 6 and 7 on z, below the 7 to 8 it had
		// reached, so it now moves toward lower z.
		Run("hit Ball Wall_Back", "frames 6");
		Assert.InRange(Find("Ball").transform.position.z, 6f, 7f);
	}

	[Fact]
	public void Job05_AHitTakesABlocksLayerAndTheLastHitDestroysIt()
	{
		Play();
		// The starting enemy count is read first, because it depends on the level.
		int iEnemies = Game.iEnemyCounter;
		Run("hit Ball Block_Stone", "frames 1");
		// Block_Stone has two lives: one hit leaves one life, removes layer 1 and keeps layer 0.
		Assert.Equal(1, Get<BlockProcessor>("Block_Stone").iNumLife);
		Assert.True(Find("Block_Stone_Layer_0").activeSelf);
		Assert.Null(Find("Block_Stone_Layer_1"));
		Assert.Contains("play: SOUND_STONE_BLOCK_01", Printed());
		Assert.NotNull(Find("Effect_BIG_ASHES_CLOUD"));
		Run("hit Ball Block_Stone", "frames 1");
		Assert.Null(Find("Block_Stone"));
		Assert.Contains("play: SOUND_EXPLODE_STONE_BLOCK_01", Printed());
		Assert.NotNull(Find("Effect_BLOCK_EXPLODE"));
		// The second hit destroys the block, lowers the enemy count by one and counts one block as
		// neutralized.
		Assert.Equal(iEnemies - 1, Game.iEnemyCounter);
		Assert.Equal(1, Game.iNeiNeutralizeBlocks);
	}

	[Fact]
	public void Job06_ABonusFallsAndTakesEffectWhenCaughtOrGoesWhenMissed()
	{
		Play();
		// Block_Wood drops BONUS_SIZE, which after 30 frames has fallen to between 10 and 11 on z.
		Run("hit Ball Block_Wood", "frames 30");
		Assert.InRange(Find("BONUS_SIZE").transform.position.z, 10f, 11f);
		Run("hit BONUS_SIZE Bat", "frames 1");
		// Catching the bonus grows the bat from model 2 to model 3, so Bat_3 replaces Bat_2.
		Assert.Equal(3, Game.iCurentBat);
		Assert.True(Find("Bat_3") != null && Find("Bat_2") == null);
		Assert.Contains("play: SOUND_GET_BONUS", Printed());
		Assert.Null(Find("BONUS_SIZE"));
		// The mega-ball bonus from Block_Jug falls for 300 frames without a catch, so it is
		// removed and iMegaBall stays 0.
		Run("hit Ball Block_Jug", "frames 300");
		Assert.Null(Find("BONUS_MEGA_BALL"));
		Assert.Equal(0, Game.iMegaBall);
	}

	[Fact]
	public void Job07_AGhostRisesFliesAndCastsASpellAtTheBatWhenAngryUntilItsJugDies()
	{
		Run("frames 30");
		// Before Play, 30 frames into the intro, the ghost is still below the floor.
		Assert.InRange(Find("Ghost").transform.position.y, -9.3f, -9f);
		Play();
		var ghost = Get<PharaohGhost>("Ghost");
		Assert.Equal(enumPharaohState.PHARAOH_FLY, ghost.en_PharaohState);
		// A hit during flight sends the ghost into spell preparation within 70 frames.
		Run("hit Ball Ghost", "frames 70");
		Assert.Contains("play: SOUND_GHOST_GET_HIT", Printed());
		Assert.Equal(enumPharaohState.PHARAOH_PREPARE_CAST_SPELL, ghost.en_PharaohState);
		Run("frames 200");
		Assert.Contains("play: SOUND_SPELL_SPAWN", Printed());
		// Single throws unless exactly one SpellUnit exists.
		Assert.True(UnityEngine.Object.FindObjectsOfType<SpellUnit>().Single().transform.position.z < 18);
		// Destroying the jug kills the ghost and turns its collider off.
		Run("hit Ball Block_SpiritJug", "frames 70");
		Assert.Equal(enumPharaohState.PHARAOH_DIET, ghost.en_PharaohState);
		Assert.False(ghost.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void Job08_AnEmittedSpellFliesAndChangesTheBatWhenCaught()
	{
		Play();
		// The spell starts at z 12 with a velocity along -z.
		SpellManager.instace.SpellEmit(EnumSpellType.SPELL_BAT_SIZE_MIN, new Vector3(0, 0, 12), new Vector3(0, 0, -3));
		Run("frames 30");
		// The third argument is the precision: z must match 9 to three decimal places.
		Assert.Equal(9f, Find("SPELL_BAT_SIZE_MIN").transform.position.z, 3);
		Run("hit SPELL_BAT_SIZE_MIN Bat", "frames 1");
		// Catching the spell shrinks the bat from model 2 to model 0, removes the spell and leaves
		// a hit object named after it.
		Assert.Equal(0, Game.iCurentBat);
		Assert.True(Find("Bat_0") != null && Find("Bat_2") == null);
		Assert.Contains("play: SOUND_GET_SPELL", Printed());
		Assert.NotNull(Find("Effect_GET_MAGIC"));
		Assert.NotNull(Find("SpellHit_SPELL_BAT_SIZE_MIN"));
		Assert.Null(Find("SPELL_BAT_SIZE_MIN"));
	}

	[Fact]
	public void Job09_WallsSoundPortalsMoveTheBallAndObstaclesSpin()
	{
		Play();
		// Both rotations are stored before any frame runs, so the later NotEqual checks catch
		// spinning that happens during the frames below.
		Quaternion mill = Find("Mill").transform.rotation;
		Quaternion ring = Find("Ring").transform.rotation;
		Run("press Fire1", "frames 1", "hit Ball Wall_Left", "frames 1");
		// The pattern accepts any of the three stone-wall sounds.
		Assert.Matches("play: SOUND_STONE_WALL_0[123]", Printed());
		Assert.NotNull(Find("Effect_BALL_TO_LEVEL_BOUND"));
		// Portal_A moves the ball at once, with no frame run, to x 4 and z 14.
		Run("hit Ball Portal_A");
		Assert.Equal(4f, Find("Ball").transform.position.x);
		Assert.Equal(14f, Find("Ball").transform.position.z);
		Assert.NotEqual(mill, Find("Mill").transform.rotation);
		Assert.NotEqual(ring, Find("Ring").transform.rotation);
	}

	[Fact]
	public void Job10_ALostBallCostsALifeAndTheLastLifeLosesTheGameWhoseButtonRestartsAtLevel0()
	{
		Play();
		// Losing the launched ball over the back wall costs one life and brings a new single ball
		// within 60 frames.
		Run("press Fire1", "frames 1", "hit Ball Wall_Back", "frames 60");
		Assert.Equal(3, Game.iLifePoint);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Ball>());
		Assert.Equal(3, GameBarManager.instance.uil_Life.Count(s => s.enabled));
		// Setting one life makes the next loss the last one.
		Game.iLifePoint = 1;
		Run("press Fire1", "frames 1", "hit Ball Wall_Back", "frames 60");
		Assert.Equal(enumEnvironState.ENVIRON_LOOSE, Environ.en_EnvironState);
		Assert.True(Find("Results_Lose") != null && Find("Results_Win") == null);
		Assert.Contains("play: SOUND_LOOSE_GAME_01", Printed());
		// The results button after a loss goes back to the intro state at level 0, with the main
		// menu and its music.
		Run("click Results_Button", "frames 1");
		Assert.Equal(enumEnvironState.ENVIRON_INTRO, Environ.en_EnvironState);
		Assert.Equal(0, Game.iCurentLevel);
		Assert.True(Find("Panel_MainMenu").activeSelf);
		Assert.Contains("play: MUSIK_MENU (loop)", Printed());
	}

	[Fact]
	public void Job11_WinningALevelBanksItThenTheDoorOpensAndPlayGoesOnInTheNextRoom()
	{
		Play();
		// The wood hit drops BONUS_SIZE and the bat catches it. Pressing Jump then f7 ends the
		// level as won, which Job18 also relies on.
		Run("hit Ball Block_Wood", "hit BONUS_SIZE Bat", "press Jump", "press f7", "frames 1");
		Assert.Contains("play: Sound_WIN_GAME", Printed());
		Assert.True(Find("Results_Win") != null && Find("Results_Lose") == null);
		Assert.Equal("1", Get<UILabel>("Results_Scores").text);
		Assert.Equal(1, ProFile.str_PlayerData.iCurentLevel);
		// PlayerPrefs.txt lives in the temporary folder that the base class made current.
		Assert.Contains("iCurentLevel 1", File.ReadAllText("PlayerPrefs.txt"));
		Run("click Results_Button", "frames 300");
		Assert.Equal(enumEnvironState.ENVIRON_PLAY, Environ.en_EnvironState);
		// The next room sits 30 further on z, and the ball's 32.5 is that 30 plus 2.5. A single
		// TemplManager means the rooms are not duplicated.
		Assert.Equal(30f, Game.vGlobalShift.z);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<TemplManager>());
		Assert.Equal(32.5f, Find("Ball").transform.position.z);
	}

	[Fact]
	public void Job12_CancelPausesAndResumesAndSoDoTheButtons()
	{
		Play();
		// Cancel with one frame swaps the hud for the pause panel, stops time and frees the
		// cursor.
		Run("press Cancel", "frames 1");
		Assert.True(Find("Panel_Pause") != null && Find("Panel_Hud") == null);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Run("press Cancel", "frames 1");
		Assert.True(Find("Panel_Hud") != null && !Game.pause && Time.timeScale == 1);
		// The pause and continue buttons act without a frame.
		Run("click Hud_Pause");
		Assert.True(Find("Panel_Pause") != null && Game.pause && Time.timeScale == 0);
		Run("click Pause_Continue");
		Assert.True(Find("Panel_Hud") != null && !Game.pause && Time.timeScale == 1);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void Job13_TheMainMenuButtonCleansTheLevelAndRebuildsTheRooms()
	{
		Play();
		// A launched ball and a dropped bonus exist before leaving. The main menu removes them and
		// rebuilds the nine blocks.
		Run("press Fire1", "hit Ball Block_Wood", "frames 1");
		Menu();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Ball>());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Bonus>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<TemplManager>());
		Assert.Equal(9, UnityEngine.Object.FindObjectsOfType<BlockProcessor>().Length);
		Assert.True(Find("Panel_MainMenu") != null && Find("Panel_Hud") == null && Find("Panel_Pause") == null);
		Assert.Contains("play: MUSIK_MENU (loop)", Printed());
	}

	[Fact]
	public void Job14_TheLevelPickerWrapsShowsLocksBuysAndSelects()
	{
		Menu();
		// Coins are set before the picker opens so that it sees them.
		ProFile.str_PlayerData.iCoins = 500;
		Run("click Menu_Levels", "frames 1", "click Levels_Left");
		// Going left from Level 1 wraps to Level 5, which is locked and has no select button.
		Assert.Equal("Level 5", Get<UILabel>("Levels_Name").text);
		Assert.True(Get<UILabel>("Levels_Lock").enabled);
		Assert.Null(Find("Levels_Select"));
		Run("call Panel_Levels BuyLevel");
		// Buying costs 400 coins (500 to 100) and saves level index 4, the one shown as "Level 5".
		Assert.Equal(100, ProFile.str_PlayerData.iCoins);
		Assert.Contains("iCurentLevel 4", File.ReadAllText("PlayerPrefs.txt"));
		Run("click Levels_Right");
		// Going right from the last level wraps to Level 1, index 0.
		Assert.Equal("Level 1", Get<UILabel>("Levels_Name").text);
		Run("click Levels_Select");
		Assert.Equal(0, ProFile.str_PlayerData.iCurentLevel);
		Assert.Contains("iCurentLevel 0", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void Job15_TheMarketShowsCoinsAndKeysAndSellsALifeAndABoostButNoUnpaidCoins()
	{
		Menu();
		ProFile.str_PlayerData.iCoins = 1000;
		ProFile.str_PlayerData.iKeyRedemption = 5;
		// Two lives is below full, so a life can be bought.
		Game.iLifePoint = 2;
		Run("click Menu_Market", "frames 1", "click Market_BuyLife", "click Market_Boost", "click Market_Coins5000", "frames 1");
		Assert.Equal(3, Game.iLifePoint);
		Assert.Equal(1, ProFile.str_PlayerData.iDifficult);
		Assert.Equal(2f / 6f, Get<UISlider>("Market_BoostSlider").value, 4);
		// The life and the boost together take 300 coins (1000 to 700). The refused pack adds
		// nothing and the keys stay at 5.
		Assert.Equal("700", Get<UILabel>("Market_Coins").text);
		Assert.Equal("5", Get<UILabel>("Market_Keys").text);
		Assert.Contains("Store: coins_5000 not paid", Printed());
	}

	[Fact]
	public void Job16_PanelsSwapCloseAllAndBringBackTheSavedParent()
	{
		Menu();
		// The hud panel is inactive in the main menu, so when Find returns null it is taken from
		// all panels instead. The saved parent and open mode act as if the market was opened from
		// the hud.
		GameBarManager.instance.RootPanel_SecondLevel = Find("Panel_Hud") ?? GameScene.Panels.Single(p => p.name == "Panel_Hud");
		GameBarManager.instance.en_OpenPanel = enumOpenPanel.PANEL_SELECT_MARKET;
		ProFile.str_PlayerData.iCoins = 42;
		Run("click Menu_Market", "frames 1", "click Market_Close");
		// Closing the market brings back the saved hud, clears the saved parent and writes the
		// coins.
		Assert.True(Find("Panel_Hud") != null && Find("Panel_Market") == null);
		Assert.Null(GameBarManager.instance.RootPanel_SecondLevel);
		Assert.Contains("iCoins 42", File.ReadAllText("PlayerPrefs.txt"));
		// With the demo flag set, a loss brings up the demo panel, and closing it leaves only the
		// main menu active.
		Environ.b_DemoComplete = true;
		Environ.LoseGame();
		Run("click Demo_Close");
		Assert.Equal(new[] { "Panel_MainMenu" }, GameScene.Panels.Where(p => p.activeSelf).Select(p => p.name));
	}

	[Fact]
	public void Job17_TheQuitButtonEndsTheExample()
	{
		// The commands are fed through standard input. The trailing "unknown" must not be
		// reported, so reading stops once quit is requested.
		Console.SetIn(new StringReader("frames 30\nclick IntroStory_Button\nframes 600\nclick Help_Start\nclick Hud_Pause\nclick Pause_MainMenu\nclick Menu_Quit\nunknown"));
		Program.Main();
		Assert.True(Engine.QuitRequested);
		Assert.DoesNotContain("unknown command", Printed());
	}

	[Fact]
	public void Job18_TheNextStartReadsWhatTheLastOneSaved()
	{
		Play();
		// Winning level 0 saves level 1, which the next Start reads, so the room is at 30 and the
		// label shows 2.
		Run("press Jump", "press f7", "frames 1");
		GameScene.Start();
		Assert.Equal(1, Game.iCurentLevel);
		Assert.Equal(30f, Find("Room_0").transform.position.z);
		Assert.Equal("2", Get<UILabel>("Top_Level").text);
		Run("frames 1");
		// A start at a saved later level goes to the START state, not the intro.
		Assert.Equal(enumEnvironState.ENVIRON_START, Environ.en_EnvironState);
	}

	[Fact]
	public void Job19_TheCameraShakesThenReturns()
	{
		Play();
		Vector3 vPos = Find("MainCamera").transform.position;
		// The shake moves the camera on its first frame, and within twelve more frames it is
		// exactly back.
		Run("call MainCamera DoShake", "frames 1");
		Assert.NotEqual(vPos, Find("MainCamera").transform.position);
		Run("frames 12");
		Assert.Equal(vPos, Find("MainCamera").transform.position);
	}

	[Fact]
	public void Job20_MusicPlaysItsFirstTrackOnceThenLoopsTheNextAndTheLevelThemeIsNotRestarted()
	{
		// This call discards the startup output.
		Printed();
		Music.instance.PlayMusic(enumMusikType.MUSIK_MENU, enumMusikType.MUSIK_THEME_1);
		Run("frames 130");
		// The first track plays once and the second loops, both within 130 frames.
		Assert.Equal("play: MUSIK_MENU\nplay: MUSIK_THEME_1 (loop)\n", Printed().Replace("\r", ""));
		Music.instance.CheckLevelMusic();
		// CheckLevelMusic prints nothing while the theme is already playing.
		Assert.Equal("", Printed());
		Music.instance.PlayMusic(enumMusikType.MUSIK_NULL, enumMusikType.MUSIK_NULL);
		// Once both tracks are set to MUSIK_NULL, CheckLevelMusic starts the theme again.
		Music.instance.CheckLevelMusic();
		Assert.Contains("play: MUSIK_THEME_1 (loop)", Printed());
	}

	[Fact]
	public void Job21_SetFPSSetsTheFrameRateThatTheExampleRunsAt()
	{
		// The target rate of 60 gives a frame time of 1/60 second.
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(1f / 60, GameScene.FrameTime);
	}
}
