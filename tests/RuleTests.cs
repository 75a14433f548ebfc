// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// Each read returns a new array of the Ball components present at that moment.
	/// </summary>
	static Ball[] Balls { get { return UnityEngine.Object.FindObjectsOfType<Ball>(); } }

	// A new start with the profile saved at the given level.
	static void StartAtSavedLevel(int iLevel)
	{
		// Both the player and the profile are saved before Start so that the new start reads level
		// 4.
		ProFile.str_PlayerData.iCurentLevel = iLevel;
		ProFile.SaveCurentPlayer();
		ProFile.SaveProFile();
		GameScene.Start();
	}

	[Fact]
	public void ALaterSavedLevelStartsInItsRoomAtTheLevelStartCameraPosition()
	{
		StartAtSavedLevel(4);
		Run("frames 1");
		Assert.Equal(enumEnvironState.ENVIRON_START, Environ.en_EnvironState);
		// Level 4 puts Room_1 at 120, four times the 30 shift per level.
		Assert.Equal(120f, Find("Room_1").transform.position.z);
		Assert.Equal(new Vector3(0, 14, 106), Find("MainCamera").transform.position);
		// Menu_Play moves the camera from the level-start point to the play point within 70
		// frames.
		Run("click Menu_Play", "frames 70");
		Assert.Equal(enumEnvironState.ENVIRON_PLAY, Environ.en_EnvironState);
		Assert.Equal(new Vector3(0, 9, 114), Find("MainCamera").transform.position);
	}

	[Fact]
	public void AMegaBallBreaksABlockAtOnceAndTwoLastHitsInOneFrameCountOnce()
	{
		Play();
		// Two last hits on the jug in one frame create one bonus and lower the enemy count once,
		// from 9 to 8.
		Run("press Fire1", "hit Ball Block_Jug", "hit Ball Block_Jug", "frames 1");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Bonus>());
		Assert.Equal(8, Game.iEnemyCounter);
		Run("hit BONUS_MEGA_BALL Bat", "frames 1");
		Assert.Equal(1, Game.iMegaBall);
		Assert.Equal(Vector3.one * 0.8f, Find("Ball").transform.localScale);
		// Block_Metall takes three hits in the clearing test below, but the mega ball breaks it in
		// one.
		Run("hit Ball Block_Metall", "frames 1");
		Assert.Null(Find("Block_Metall"));
		// The mega ball wears off within 90 frames.
		Run("frames 90");
		Assert.Equal(0, Game.iMegaBall);
	}

	[Fact]
	public void TheMovingBlockSwingsBetweenItsMarkers()
	{
		// Both bounds start at 0, so the block has to swing to both sides of 0 to reach -4 and 4.
		float fMin = 0, fMax = 0;
		for (int i = 0; i < 400; i++) {
			Run("frames 1");
			float x = Find("Block_Moving").transform.position.x;
			fMin = System.Math.Min(fMin, x);
			fMax = System.Math.Max(fMax, x);
		}
		Assert.Equal(-4f, fMin, 3);
		Assert.Equal(4f, fMax, 3);
	}

	[Fact]
	public void TheSarcophagusRaisesItsGhostThePowerBankSwitchesOffItsShieldTheExplosiveLeavesItsCopy()
	{
		Play();
		// The sarcophagus and the power bank take two hits each, and the explosive takes one.
		Run("hit Ball Block_Sarcophagus", "hit Ball Block_Sarcophagus", "hit Ball Block_PowerBank", "hit Ball Block_PowerBank", "hit Ball Block_Explosive", "frames 1");
		Assert.NotNull(Find("GhostModel"));
		Assert.Contains("play: SOUND_RISE_MUMMY_01", Printed());
		Assert.Null(Find("RingShield"));
		Assert.Equal("Explosive", Find("Explosion").tag);
	}

	[Fact]
	public void ClearingAllButOneBlockPlaysTheAmbientAndWinsAfterTwoSeconds()
	{
		Play();
		// Each block gets as many hits as it has lives, 13 hits in all, leaving only
		// Block_Explosive.
		foreach (string sBlock in new[] { "Stone", "Stone", "Wood", "Metall", "Metall", "Metall", "Jug", "Moving", "SpiritJug", "Sarcophagus", "Sarcophagus", "PowerBank", "PowerBank" }) {
			Run("hit Ball Block_" + sBlock);
		}
		// At 60 frames the ambient music plays but the level is still in play.
		Run("frames 60");
		Assert.Contains("play: MUSIK_AMBIENT_01 (loop)", Printed());
		Assert.Equal(enumEnvironState.ENVIRON_PLAY, Environ.en_EnvironState);
		// The result arrives by frame 125, just over two seconds at 60 frames per second, and
		// counts 8 destroyed blocks.
		Run("frames 65");
		Assert.Equal(enumEnvironState.ENVIRON_REZULTS, Environ.en_EnvironState);
		Assert.Null(Find("Block_Explosive"));
		Assert.Equal("8", Get<UILabel>("Results_Blocks").text);
	}

	[Fact]
	public void WinningTheLastLevelShowsTheEndingAndStartsTheProfileAgain()
	{
		// Level 4 is the last one, so winning it shows the ending, counts a game win and saves
		// level 0.
		StartAtSavedLevel(4);
		Run("frames 1", "click Menu_Play", "frames 70", "press Jump", "press f7", "frames 1", "click Results_Button", "frames 300");
		Assert.Equal(enumEnvironState.ENVIRON_WIN, Environ.en_EnvironState);
		Assert.NotNull(Find("Panel_Ending"));
		Assert.Equal(1, ProFile.str_PlayerData.iGameWiner);
		Assert.Contains("iCurentLevel 0", File.ReadAllText("PlayerPrefs.txt"));
	}

	[Fact]
	public void TheResultBooksTheBoostedScoreAndCoinsAndALossRestartsTheLives()
	{
		Play();
		// The difficulty is set before the hits that score. The loss then books a score of 6 and
		// one coin.
		ProFile.str_PlayerData.iDifficult = 2;
		Run("hit Ball Block_Wood", "hit Ball Block_Jug", "frames 1");
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_COIN, new Vector3(0, 0, 3));
		Run("hit BONUS_COIN Bat", "frames 1");
		Assert.Contains("play: SOUND_GET_COINS", Printed());
		Assert.Equal("1", Get<UILabel>("Top_Coins").text);
		Game.iLifePoint = 1;
		Run("press Fire1", "frames 1", "hit Ball Wall_Back", "frames 60");
		Assert.Equal("6", Get<UILabel>("Results_Scores").text);
		Assert.Equal(6, ProFile.str_PlayerData.iScoress);
		Assert.Equal(1, ProFile.str_PlayerData.iCoins);
		Assert.Equal(1, ProFile.str_PlayerData.iGameFail);
		// A new start after the loss gives four lives and a score of 0 again.
		GameScene.Start();
		Assert.Equal(4, Game.iLifePoint);
		Assert.Equal(0, Game.iScores);
	}

	[Fact]
	public void OnlyTheLastLostBallCostsALife()
	{
		Play();
		Run("press Fire1", "frames 1");
		// A second glued ball is added, so losing the launched ball does not cost a life.
		Environ.m_BatManager.SetNewGlueBall();
		Run("hit Ball Wall_Back", "frames 60");
		Assert.Equal(4, Game.iLifePoint);
		Assert.Equal(1, Game.iBallCounter);
		Assert.Single(Balls);
	}

	[Fact]
	public void ALifeBonusAtFullLivesBecomesAnotherAndTheBatGrowsOnlyToTheLargest()
	{
		Play();
		// At full lives no life bonus appears; at three lives it does.
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_LIFE, new Vector3(0, 0, 3));
		Assert.Null(Find("BONUS_LIFE"));
		Game.iLifePoint = 3;
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_LIFE, new Vector3(0, 0, 3));
		Run("hit BONUS_LIFE Bat", "frames 1");
		Assert.Equal(4, Game.iLifePoint);
		// Two size bonuses starting from model 2 stop at model 3.
		foreach (int i in new[] { 1, 2 }) {
			BonusManager.instace.AddBonus(enum_Bonus.BONUS_SIZE, new Vector3(0, 0, 3));
			Run("hit BONUS_SIZE Bat", "frames 1");
		}
		Assert.Equal(3, Game.iCurentBat);
		// With the big-ball flag off, the mega ball scales to 0.4 instead of 0.8.
		Game.bUseBigBall = false;
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_MEGA_BALL, new Vector3(0, 0, 3));
		Run("hit BONUS_MEGA_BALL Bat", "frames 1");
		Assert.Equal(Vector3.one * 0.4f, Find("Ball").transform.localScale);
	}

	[Fact]
	public void SpellsTurnTheControlsShrinkAndRedirectTheBallsUntilTheBatReturns()
	{
		Play();
		// Each spell appears at the bat with zero velocity and is caught at once.
		foreach (var en_Spell in new[] { EnumSpellType.SPELL_BAT_ROTATE, EnumSpellType.SPELL_MIN_BALL, EnumSpellType.SPELL_DARK_CLOUD }) {
			SpellManager.instace.SpellEmit(en_Spell, new Vector3(0, 0, 3), Vector3.zero);
			Run("hit " + en_Spell + " Bat");
		}
		Run("mouse 2", "frames 1");
		// The rotate spell reverses the mouse, so 2 moves the bat to -2. The min-ball spell
		// shrinks the ball to 0.2, and the bat model stays at 2.
		Assert.Equal(-2f, Find("Bat").transform.position.x);
		Assert.Equal(Vector3.one * 0.2f, Find("Ball").transform.localScale);
		Assert.Equal(2, Game.iCurentBat);
		Run("press Fire1", "frames 1");
		// The ball is launched first, and the spell then turns it sideways while it still moves
		// toward greater z.
		SpellManager.instace.SpellEmit(EnumSpellType.SPELL_RANDOM_DIRECT, new Vector3(0, 0, 3), Vector3.zero);
		Run("hit SPELL_RANDOM_DIRECT Bat", "frames 1");
		Assert.True(Balls.Single().v_FlyDirect.x != 0 && Balls.Single().v_FlyDirect.z > 0);
		// After 600 frames the bat has returned and stays at x 0.
		Run("frames 600", "mouse 2", "frames 1");
		Assert.True(Game.bBatReturn);
		Assert.Equal(0f, Find("Bat").transform.position.x);
	}

	[Fact]
	public void AnUncaughtSpellEndsAfterItsLifetime()
	{
		Play();
		// The spell starts far away at z 40 and moves away. It still exists at frame 470 and is
		// gone by frame 490.
		SpellManager.instace.SpellEmit(EnumSpellType.SPELL_MIN_BALL, new Vector3(0, 0, 40), Vector3.forward);
		Run("frames 470");
		Assert.NotNull(Find("SPELL_MIN_BALL"));
		Run("frames 20");
		Assert.Null(Find("SPELL_MIN_BALL"));
	}

	[Fact]
	public void TheLinkedPortalIsDisarmedOnceSoTheBallIsNotSentStraightBack()
	{
		Play();
		// Hitting Portal_B right after Portal_A leaves the ball at x 4; a second hit on Portal_B
		// sends it to -4.
		Run("hit Ball Portal_A", "hit Ball Portal_B");
		Assert.Equal(4f, Find("Ball").transform.position.x);
		Run("hit Ball Portal_B");
		Assert.Equal(-4f, Find("Ball").transform.position.x);
	}

	[Fact]
	public void APaidCoinPackAddsItsCoinsAndTheMarketRefusesWhatCannotBeBought()
	{
		Menu();
		ProFile.str_PlayerData.iCoins = 100;
		// 100 coins buy neither a life nor a boost, so the coins and the four lives stay.
		Run("click Menu_Market", "frames 1", "click Market_BuyLife", "click Market_Boost");
		Assert.Equal(100, ProFile.str_PlayerData.iCoins);
		Assert.Equal(4, Game.iLifePoint);
		InAppStore.bPaidForTest = true;
		// With payment allowed, the coins are 5000 plus 10000 plus the 100 already held, 15100.
		Run("click Market_Coins5000", "click Market_Coins10000", "frames 1");
		Assert.Equal("15100", Get<UILabel>("Market_Coins").text);
		// At difficulty 5 the boost button changes nothing.
		ProFile.str_PlayerData.iDifficult = 5;
		Run("click Market_Boost");
		Assert.Equal(5, ProFile.str_PlayerData.iDifficult);
	}

	[Fact]
	public void ThePickerBuysNothingWithTooFewCoinsAndUnlocksCompletedLevels()
	{
		Menu();
		ProFile.str_PlayerData.iCoins = 50;
		// With two levels completed, index 2 is open and index 3 is locked. Fifty coins cannot buy
		// it.
		ProFile.str_PlayerData.iCompliteLevel = 2;
		Run("click Menu_Levels", "frames 1", "click Levels_Right", "click Levels_Right");
		Assert.False(Get<UILabel>("Levels_Lock").enabled);
		Run("click Levels_Right");
		Assert.True(Get<UILabel>("Levels_Lock").enabled);
		Run("call Panel_Levels BuyLevel");
		Assert.Equal(50, ProFile.str_PlayerData.iCoins);
		Assert.Equal(0, ProFile.str_PlayerData.iCurentLevel);
	}

	[Fact]
	public void AnUnknownCommandOrNameIsSaid()
	{
		Printed();
		// Each bad input prints one line and the run goes on to the next command.
		Run("jump", "click Nothing", "frames x");
		Assert.Equal("unknown command: jump\nno active object named Nothing\nnot a number: x\n", Printed().Replace("\r", ""));
	}
}
