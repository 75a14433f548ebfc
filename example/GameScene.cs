// The game's scene as the Unity editor would hold it, built in code: every script placed and wired as its
// fields say; art is blank placeholders (plain objects, no meshes).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code and runs its first frame. Start clears the engine and the panel
/// list, Build makes and wires the managers, camera rig, bat, menu panels and buttons, and then one
/// frame of FrameTime runs. Small helpers make plain objects, solids, labels and buttons, prefab
/// and clip arrays ordered by an enum, tagged panels and panel switches. Room and Block put
/// together each temple room prefab. Panels is the state shared with the command loop, which reads
/// it to report the shown panels. Positions given to a child are local to its parent.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Panel adds to this in build order and Start clears it. After a restart it lists only the new
	/// build's panels, and Program.Show walks it to print the active ones.
	/// </summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();

	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) {
			// worldPositionStays false keeps the local transform, so the x, y, z set next are
			// relative to the parent; a root object's local position is its world position.
			go.transform.SetParent(parent.transform, false);
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Solid(string name, float x, float y, float z, Vector3 scale, GameObject parent, bool isTrigger = false)
	{
		GameObject go = Obj(name, x, y, z, parent);
		go.transform.localScale = scale;
		// isTrigger defaults to false, which gives a solid body the ball collides with; the
		// portals pass true.
		go.AddComponent<Collider>().isTrigger = isTrigger;
		return go;
	}

	static GameObject[] Prefabs(Type enumType, string prefix, int count, Action<GameObject, int> setup = null)
	{
		var list = new GameObject[count];
		for (int i = 0; i < count; i++) {
			// Enum.GetName gives the name of the member whose value is i, so entry i belongs to
			// enum value i. A value with no member gives null, which concatenates as empty and
			// leaves the prefix alone.
			list[i] = Engine.Prefab(prefix + Enum.GetName(enumType, i));
			// setup gets the index, so a caller can stamp each prefab with its own enum value.
			setup?.Invoke(list[i], i);
		}
		return list;
	}

	static AudioClip[] Clips(Type enumType)
	{
		// Enum.GetNames lists names in order of their values. For an enum numbered from 0, clip k
		// therefore matches value k, which is how Music indexes m_MusikList.
		return Array.ConvertAll(Enum.GetNames(enumType), n => new AudioClip { name = n, length = 2 });
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, 0, 0, 0, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, bool active, bool inGame)
	{
		GameObject panel = Obj(name, 0, 0, 0);
		// In-game panels get the InGameMenu tag; the main menu, level picker and market stay
		// Untagged.
		panel.tag = inGame ? "InGameMenu" : "Untagged";
		// This sets the start visibility: of the panels built here, only the intro story and the
		// main menu begin active.
		panel.SetActive(active);
		Panels.Add(panel);
		return panel;
	}

	static T Button<T>(string name, GameObject panel) where T : Component, new()
	{
		// Returns the component rather than the object, so callers reach the object through
		// gameObject when they add more to it.
		return Obj(name, 0, 0, 0, panel).AddComponent<T>();
	}

	static void Change(GameObject button, GameObject close, GameObject open, NGUI_ChangePanel.enumChangeAddOption option)
	{
		var change = button.AddComponent<NGUI_ChangePanel>();
		change.ClosePanel = close;
		change.OpenPanel = open;
		change.en_ChangeAddOption = option;
	}

	// A forgotten scene and a new start: the scene is built, and its first frame runs.
	public static void Start()
	{
		Engine.Clear();
		// Clearing before Build keeps a second Start from listing the panels of the earlier build.
		Panels.Clear();
		Build();
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// 1 over targetFrameRate, or 1/30 when none is set. For example, 60 gives about 0.0167 s a
	/// frame, and 0 or a negative value gives about 0.0333 s.
	/// </summary>
	public static float FrameTime { get { return 1.0f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

	static void Build()
	{
		GameObject game = Obj("GameParameter", 0, 0, 0);
		game.AddComponent<GameParameter>().fLevelStepZ = 30;
		game.AddComponent<SetFPS>().fpsTarget = 60;

		GameObject sound = Obj("SoundManager", 0, 0, 0);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().m_SoundList = Clips(typeof(enumSoundType));
		var music = Obj("Music", 0, 0, 0).AddComponent<Music>();
		// Music gets its own AudioSource, so music and sound effects play through separate
		// sources.
		music.m_AudioSource = music.gameObject.AddComponent<AudioSource>();
		music.m_MusikList = Clips(typeof(enumMusikType));

		Obj("EffectManager", 0, 0, 0).AddComponent<EffectManager>().EffectPrefab = Prefabs(typeof(EnumEffectType), "Effect_", 10);
		// Bonus prefab i gets bonus type i, a spin and a trigger collider, which the bat's
		// OnTriggerEnter picks up.
		Obj("BonusManager", 0, 0, 0).AddComponent<BonusManager>().m_BonusList = Prefabs(typeof(enum_Bonus), "", 4, (prefab, i) => {
			var bonus = prefab.AddComponent<Bonus>();
			bonus.en_BonusType = (enum_Bonus)i;
			bonus.b_BonusRotate = true;
			prefab.AddComponent<Collider>().isTrigger = true;
		});
		// Spell prefab i gets spell type i, speed 6, time 8 and a hit effect named SpellHit_ plus
		// the type's name; like the bonuses, it is a trigger.
		Obj("SpellManager", 0, 0, 0).AddComponent<SpellManager>().SpellEmiterList = Prefabs(typeof(EnumSpellType), "", 6, (prefab, i) => {
			var spell = prefab.AddComponent<SpellUnit>();
			spell.en_SpellType = (EnumSpellType)i;
			spell.fSpeed = 6;
			spell.time = 8;
			spell.m_HitEffectPrefab = Engine.Prefab("SpellHit_" + (EnumSpellType)i);
			prefab.AddComponent<Collider>().isTrigger = true;
		});

		// The intro: a pivot that spins, the camera's intro pose on it, the doors and the key.
		GameObject pivot = Obj("IntroPivot", 0, 0, 0);
		var intro = pivot.AddComponent<IntoCameraRotation>();
		// The template and the key are children of the pivot, so they turn with it. The two doors
		// are root objects 6 units before and behind the origin, and they do not turn.
		intro.g_IntroTempl = Obj("IntroTempl", 0, 0, 0, pivot);
		intro.g_CloseDoor = Obj("IntroCloseDoor", 0, 0, -6);
		intro.g_OpenDoor = Obj("IntroOpenDoor", 0, 0, 6);
		intro.g_AnhKey = Obj("IntroKey", 0, 1, 0, pivot);
		// IntroView rides on the pivot, so the camera's from-pose circles with the intro. Its
		// rotation is set in world space, which equals local here because the pivot is still
		// unrotated at the origin.
		GameObject introView = Obj("IntroView", 0, 5, -12, pivot);
		introView.transform.rotation = Quaternion.Euler(15, 0, 0);
		// GameView is the t_TransformTo pose, 9 up and 6 back and pitched 40 degrees down;
		// CameraLevelShift repeats its position.
		GameObject gameView = Obj("GameView", 0, 9, -6);
		gameView.transform.rotation = Quaternion.Euler(40, 0, 0);

		// The camera starts where IntroView stands, (0, 5, -12).
		GameObject cameraObj = Obj("MainCamera", 0, 5, -12);
		var camera = cameraObj.AddComponent<MainCamera>();
		camera.m_Camera = cameraObj.AddComponent<Camera>();
		camera.t_TransformFrom = introView.transform;
		camera.t_TransformTo = gameView.transform;
		camera.m_IntroCameraRot = pivot;
		camera.CameraStartPos = new Vector3(0, 14, -14);
		camera.CameraLevelShift = new Vector3(0, 9, -6);

		// The bat: a trigger for bonuses and spells, with one solid model a size.
		GameObject batObj = Obj("Bat", 0, 0, 2);
		// The parent holds the trigger for bonuses and spells, while the sized children are solid,
		// so the ball bounces off the model that is shown.
		batObj.AddComponent<Collider>().isTrigger = true;
		var bat = batObj.AddComponent<BatManager>();
		bat.m_Bats = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Model i is 1 + i wide, giving widths 1, 2, 3 and 4. Index 2, width 3, is the size
			// BatManager resets to.
			bat.m_Bats[i] = Solid("Bat_" + i, 0, 0, 0, new Vector3(1 + i, 0.5f, 0.5f), batObj);
		}
		// m_BatManager is left unset on the prefab; SetNewGlueBall fills it after each
		// Instantiate.
		bat.m_BallPrefab = Engine.Prefab("Ball");
		bat.m_BallPrefab.tag = "Ball";
		// A non-trigger collider, so the ball bounces through OnCollisionEnter.
		bat.m_BallPrefab.AddComponent<Collider>();
		bat.m_BallPrefab.AddComponent<Ball>();

		GameObject explosion = Engine.Prefab("Explosion");
		// One explosion prefab serves both rooms as the influence object of the explosive block.
		explosion.tag = "Explosive";
		var rooms = new[] { Room(0, enum_GhostType.GHOST_PHARAOH, explosion), Room(1, enum_GhostType.GHOST_PRIEST, explosion) };
		var levels = new GameObject[6];
		for (int i = 0; i < levels.Length; i++) {
			levels[i] = Engine.Prefab("Level_" + i);
		}

		GameObject barObj = Obj("TopBar", 0, 0, 0);
		var bar = barObj.AddComponent<GameBarManager>();
		bar.TopScoresLabel = Label("Top_Scores", barObj);
		bar.NumCoinsLabel = Label("Top_Coins", barObj);
		bar.NumLevelLabel = Label("Top_Level", barObj);
		// Four life icons; the show command counts how many are enabled.
		bar.uil_Life = new UISprite[4];
		for (int i = 0; i < 4; i++) {
			bar.uil_Life[i] = Obj("Top_Life_" + i, 0, 0, 0, barObj).AddComponent<UISprite>();
		}

		GameObject story = Panel("Panel_IntroStory", true, true);
		GameObject menu = Panel("Panel_MainMenu", true, false);
		GameObject help = Panel("Panel_Help", false, true);
		GameObject hud = Panel("Panel_Hud", false, true);
		GameObject pause = Panel("Panel_Pause", false, true);
		GameObject results = Panel("Panel_Results", false, true);
		GameObject ending = Panel("Panel_Ending", false, true);
		GameObject demo = Panel("Panel_Demo", false, true);
		GameObject picker = Panel("Panel_Levels", false, false);
		GameObject market = Panel("Panel_Market", false, false);

		// The story leads into a new game at level 0, and the main menu's play into a saved later level.
		GameObject storyButton = Obj("IntroStory_Button", 0, 0, 0, story);
		storyButton.AddComponent<NGUI_CloseIntroStores>().CloseMenuPanel = story;
		// The main menu starts active under the story, so this change hides it when the story
		// button is used and opens nothing.
		Change(storyButton, menu, null, NGUI_ChangePanel.enumChangeAddOption.ADDITION_NO);
		var quickStart = Button<NGUI_CloseHelp>("Help_Start", help);
		quickStart.CloseMenuPanel = help;
		quickStart.OpenMenuPanel_1 = hud;
		// Pause and continue are mirror switches between the HUD and the pause panel, with
		// SET_GAME_PAUSE one way and SET_GAME_CONTINUE back.
		Change(Obj("Hud_Pause", 0, 0, 0, hud), hud, pause, NGUI_ChangePanel.enumChangeAddOption.SET_GAME_PAUSE);
		Change(Obj("Pause_Continue", 0, 0, 0, pause), pause, hud, NGUI_ChangePanel.enumChangeAddOption.SET_GAME_CONTINUE);
		var toMenu = Button<NGUI_EndUpGame>("Pause_MainMenu", pause);
		toMenu.en_EndUpGame = NGUI_EndUpGame.enumEndUpGame.END_UP_MAIN_MENU;
		toMenu.CloseMenuPanel_01 = pause;
		toMenu.CloseMenuPanel_02 = hud;
		toMenu.OpenMenuPanel_01 = menu;

		// NGUI_MenuResults sits on the results panel itself; it fills the three labels and shows
		// Results_Win or Results_Lose depending on iGameFail.
		var result = results.AddComponent<NGUI_MenuResults>();
		result.BlocksLabel = Label("Results_Blocks", results);
		result.CoinsLabel = Label("Results_Coins", results);
		result.ScoresLabel = Label("Results_Scores", results);
		result.WinPanel = Obj("Results_Win", 0, 0, 0, results);
		result.LosePanel = Obj("Results_Lose", 0, 0, 0, results);
		var resultButton = Button<NGUI_EndUpGame>("Results_Button", results);
		resultButton.en_EndUpGame = NGUI_EndUpGame.enumEndUpGame.END_UP_RESULT_PANEL;
		resultButton.CloseMenuPanel_01 = results;
		resultButton.CloseMenuPanel_02 = hud;
		resultButton.OpenMenuPanel_01 = menu;
		resultButton.OpenMenuPanel_03 = hud;

		var endingButton = Button<NGUI_EndUpGame>("Ending_MainMenu", ending);
		endingButton.en_EndUpGame = NGUI_EndUpGame.enumEndUpGame.END_UP_MAIN_MENU;
		endingButton.CloseMenuPanel_01 = ending;
		endingButton.OpenMenuPanel_01 = menu;
		Button<NGUI_CloseAllPanel>("Demo_Close", demo).OpenMenuPanel_01 = menu;

		// Play also leaves the pause that the main-menu button set; on level 0 the intro story leads on.
		var play = Button<NGUI_CloseHelp>("Menu_Play", menu);
		play.CloseMenuPanel = menu;
		play.OpenMenuPanel_1 = hud;
		play.OpenMenuPanel_2 = story;
		// Play has two handlers on one object, and an OnClick sent with SendMessage reaches both
		// NGUI_CloseHelp and NGUI_ChangePanel.
		Change(play.gameObject, menu, hud, NGUI_ChangePanel.enumChangeAddOption.SET_GAME_CONTINUE);
		Change(Obj("Menu_Levels", 0, 0, 0, menu), menu, picker, NGUI_ChangePanel.enumChangeAddOption.ADDITION_NO);
		Change(Obj("Menu_Market", 0, 0, 0, menu), menu, market, NGUI_ChangePanel.enumChangeAddOption.SET_ClOSE_MOONSHINE);
		Button<NGUI_ApplicationQuit>("Menu_Quit", menu);

		var levelPicker = picker.AddComponent<NGUI_ChangeLevel>();
		levelPicker.LLevelName = Label("Levels_Name", picker);
		levelPicker.LLevelDescr = Label("Levels_Descr", picker);
		levelPicker.LLevelLock = Label("Levels_Lock", picker, "Locked");
		// Entry i costs 100 × i coins and is labelled Level i + 1, so entry 2 costs 200 and reads
		// "Level 3" and "Costs 200 coins". The multiplication binds before the string
		// concatenation.
		levelPicker.m_NGUI_Levelslist = new NGUI_Levelslist[5];
		for (int i = 0; i < 5; i++) {
			levelPicker.m_NGUI_Levelslist[i] = new NGUI_Levelslist {
				NGUI_LevelSprite = Obj("Levels_Sprite_" + i, 0, 0, 0, picker).AddComponent<UISprite>(),
				iLevelCost = 100 * i,
				LCharName = Label("Levels_Name_" + i, picker, "Level " + (i + 1)),
				LCharDescr = Label("Levels_Descr_" + i, picker, "Costs " + 100 * i + " coins")
			};
		}
		// The two arrow buttons, Levels_Left with iDirect -1 and Levels_Right with +1, drive the
		// same picker.
		foreach (int iDirect in new[] { -1, 1 }) {
			var selector = Button<NGUI_Character_Selector>(iDirect < 0 ? "Levels_Left" : "Levels_Right", picker);
			selector.m_ChangeLevel = levelPicker;
			selector.iDirect = iDirect;
		}
		// The select button also serves as the picker's BottomSelectLevel.
		var select = Button<NGUI_Character_Selector>("Levels_Select", picker);
		select.m_ChangeLevel = levelPicker;
		select.iSelectOrBuy = 1;
		levelPicker.BottomSelectLevel = select.gameObject;
		Change(Obj("Levels_Close", 0, 0, 0, picker), picker, menu, NGUI_ChangePanel.enumChangeAddOption.SET_ClOSE_SELECT_CHARACTERS);

		var shop = market.AddComponent<NGUI_Market>();
		shop.CoinLabel = Label("Market_Coins", market);
		shop.KeyLabel = Label("Market_Keys", market);
		string[] goods = { "Market_BuyLife", "Market_Boost", "Market_Coins5000", "Market_Coins10000" };
		for (int i = 0; i < goods.Length; i++) {
			var buy = Button<NGUI_MarketBotton>(goods[i], market);
			// Button i gets enumBuyChange value i, so the order of goods must follow that enum.
			buy.en_BuyChange = (NGUI_MarketBotton.enumBuyChange)i;
			// Prices: extra life 100, boost 200; the two coin packs cost 0.
			buy.iItemsCost = i < 2 ? 100 * (i + 1) : 0;
			buy.CostLabel = Label(goods[i] + "_Cost", buy.gameObject);
			if (i == 1) {
				// Only the boost button gets a slider.
				buy.BoostSlider = Obj("Market_BoostSlider", 0, 0, 0, buy.gameObject).AddComponent<UISlider>();
			}
		}
		GameObject marketClose = Obj("Market_Close", 0, 0, 0, market);
		// Both the NGUI_ClosePanel here and the panel change below name the market as the panel to
		// close.
		marketClose.AddComponent<NGUI_ClosePanel>().ClosePanel = market;
		Change(marketClose, market, menu, NGUI_ChangePanel.enumChangeAddOption.ADDITION_NO);

		// Last, so that the camera and the intro see a reset state before it moves on.
		var environ = Obj("EnvironManager", 0, 0, 0).AddComponent<EnvironManager>();
		// EnvironManager gets the two rooms, the six level prefabs, the panels it switches during
		// play and the bat.
		environ.m_TemplPrefabList = rooms;
		environ.m_BlocksPrefabList = levels;
		environ.HelpMenuPanel = help;
		environ.ResultMenuPanel = results;
		environ.EndingMenuPanel = ending;
		environ.EndingMenuPause = pause;
		environ.HudMenuPause = hud;
		environ.Panel_DemoMode = demo;
		environ.m_BatManager = bat;
	}

	static BlockProcessor Block(GameObject room, string name, float x, float z, enumColliderType type, int layers, enum_Bonus bonus)
	{
		// Each block is a solid 1.5 wide, tagged Enemy. Its BlockProcessor holds the collider
		// kind, the bonus it carries and one empty child per layer; 0 layers leaves an empty
		// array.
		GameObject go = Solid(name, x, 0, z, new Vector3(1.5f, 1, 1), room);
		go.tag = "Enemy";
		var block = go.AddComponent<BlockProcessor>();
		block.en_ColliderType = type;
		block.en_CurentBonus = bonus;
		block.m_Blocks = new GameObject[layers];
		for (int i = 0; i < layers; i++) {
			block.m_Blocks[i] = Obj(name + "_Layer_" + i, 0, 0, 0, go);
		}
		return block;
	}

	// A temple room: its door and arch, blocks of each kind, a ghost, walls, portals and the decor.
	static GameObject Room(int index, enum_GhostType ghostType, GameObject explosion)
	{
		// Everything below is parented to the room prefab, so positions are room-local; the door
		// and arch at z 23 stand past the back wall at z 22.
		GameObject room = Engine.Prefab("Room_" + index);
		var templ = room.AddComponent<TemplManager>();
		templ.m_TemplDoor = Obj("Door", 0, 0, 23, room);
		templ.m_TemplArch = Obj("Arch", 0, 4, 23, room);

		// The ghost body starts 10 below the floor at z 19, and its model is hidden below; its
		// left and right points at x -3 and 3 are room-local as well.
		GameObject ghostObj = Solid("Ghost", 0, -10, 19, Vector3.one, room);
		var animation = ghostObj.AddComponent<Animation>();
		var animator = ghostObj.AddComponent<Ghost_Animator>();
		var sets = new[] { animator.idle, animator.flyForward, animator.meleeAttack, animator.castSpell, animator.defend, animator.takeDamage, animator.die };
		string[] clips = { "Idle", "FlyForward", "MeleeAttack", "CastSpell", "Defend", "TakeDamage", "Die" };
		// Sets and clip names pair up by index: set i gets a one-second clip named Ghost_ plus
		// name i, added to the Animation under that same name.
		for (int i = 0; i < sets.Length; i++) {
			sets[i].animation = new AnimationClip { name = "Ghost_" + clips[i], length = 1 };
			animation.AddClip(sets[i].animation, sets[i].animation.name);
		}
		var ghost = ghostObj.AddComponent<PharaohGhost>();
		ghost.en_GhostType = ghostType;
		ghost.m_Ghost_Animator = animator;
		ghost.fMaxAngryLevel = 20;
		ghost.m_Ghost = Obj("GhostModel", 0, 0, 0, ghostObj);
		ghost.m_Ghost.SetActive(false);
		// The spell dummy sits 1.5 above the ghost and 0.5 toward lower z, the bat's side.
		ghost.m_SpellDummy = Obj("SpellDummy", 0, 1.5f, -0.5f, ghostObj);
		ghost.t_LeftPoinShift = Obj("GhostPoint_Left", -3, 1, 19, room).transform;
		ghost.t_RightPoinShift = Obj("GhostPoint_Right", 3, 1, 19, room).transform;

		GameObject ringObj = Obj("RingShield", -4, 0, 20, room);
		var ring = ringObj.AddComponent<RingShield>();
		ring.b_RingRotate = true;
		ring.m_RatationRing = Obj("Ring", 0, 0, 0, ringObj);

		// The front row is at z 12, x -3 to 3 in steps of 2: stone with 2 layers, wood with 1,
		// metal with 3 and jug with 1, each carrying the bonus given.
		Block(room, "Block_Stone", -3, 12, enumColliderType.COLLIDER_STONE, 2, enum_Bonus.BONUS_NONE).bRandomRotateZ = true;
		Block(room, "Block_Wood", -1, 12, enumColliderType.COLLIDER_WOOD, 1, enum_Bonus.BONUS_SIZE);
		Block(room, "Block_Metall", 1, 12, enumColliderType.COLLIDER_METALL, 3, enum_Bonus.BONUS_LIFE);
		Block(room, "Block_Jug", 3, 12, enumColliderType.COLLIDER_JUG, 1, enum_Bonus.BONUS_MEGA_BALL);
		// The moving block at z 15 moves at speed 2 between markers at x -4 and 4.
		var moving = Block(room, "Block_Moving", 0, 15, enumColliderType.COLLIDER_STONE, 1, enum_Bonus.BONUS_COIN);
		moving.bUseMove = true;
		moving.fSpeed = 2;
		moving.LeftPoinShift = Obj("Marker_Left", -4, 0, 15, room);
		moving.RightPoinShift = Obj("Marker_Right", 4, 0, 15, room);
		// The back row is at z 17: the spirit jug and the sarcophagus point at the ghost, the
		// power bank at the ring shield and the explosive at the shared explosion prefab.
		Block(room, "Block_SpiritJug", -2, 17, enumColliderType.COLLIDER_SPIRIT_JUG, 1, enum_Bonus.BONUS_NONE).mInfluenceObj = ghostObj;
		Block(room, "Block_Sarcophagus", 2, 17, enumColliderType.COLLIDER_SARCOPFAGUS, 2, enum_Bonus.BONUS_RANDOM).mInfluenceObj = ghostObj;
		Block(room, "Block_PowerBank", -4, 17, enumColliderType.COLLIDER_POWER_BANK, 2, enum_Bonus.BONUS_NONE).mInfluenceObj = ringObj;
		Block(room, "Block_Explosive", 4, 17, enumColliderType.COLLIDER_EXPLODE, 1, enum_Bonus.BONUS_NONE).mInfluenceObj = explosion;

		// The side walls at x ±6 are 20 deep around z 13, covering z 3 to 23. The back wall, 14
		// wide at z 22, spans x -7 to 7, and the top lies at y 4.
		Solid("Wall_Left", -6, 0, 13, new Vector3(1, 4, 20), room).AddComponent<LevelBound>();
		Solid("Wall_Right", 6, 0, 13, new Vector3(1, 4, 20), room).AddComponent<LevelBound>();
		Solid("Wall_Back", 0, 0, 22, new Vector3(14, 4, 1), room).AddComponent<LevelBound>();
		Solid("Wall_Top", 0, 4, 13, new Vector3(14, 1, 20), room).AddComponent<LevelBound>();
		// The portals are triggers that name each other as LinkPortal: A at (-4, 0, 8) and B at
		// (4, 0, 14).
		var portalA = Solid("Portal_A", -4, 0, 8, Vector3.one, room, true).AddComponent<Portal>();
		var portalB = Solid("Portal_B", 4, 0, 14, Vector3.one, room, true).AddComponent<Portal>();
		portalA.LinkPortal = portalB.gameObject;
		portalB.LinkPortal = portalA.gameObject;
		portalA.PortalWhirlpool = Obj("Whirlpool", 0, 0, 0, portalA.gameObject);
		portalB.PortalWhirlpool = Obj("Whirlpool", 0, 0, 0, portalB.gameObject);
		// The mill is a thin solid bar, 3 wide, at z 9, nearer the bat than the first block row.
		Solid("Mill", 0, 0, 9, new Vector3(3, 1, 0.3f), room).AddComponent<MilCollider>().en_MillRotation = enum_MillRotation.MILL_VARIABLY;

		GameObject fire = Obj("FirePlace", 5, 0, 21, room);
		// The fireplace's light is a child 1 above it, handed to TemplFirePlace.
		fire.AddComponent<TemplFirePlace>().mCurentLightSourse = Obj("FireLight", 0, 1, 0, fire).AddComponent<Light>();
		fire.AddComponent<FirePlace_01>();
		Obj("Mummy", -5, 0, 21, room).AddComponent<Mummy>();
		return room;
	}
}
