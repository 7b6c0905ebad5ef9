// The scene builders: the objects, components and field values an engine scene would hold.
// Scene 1 is the main menu, scenes 2 and 3 are the two maps' levels. Art is a blank placeholder.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Layer for enemy bodies and heads; projectiles and the goo pile mask it as 1 &lt;&lt; 8.
	/// </summary>
	public const int EnemyLayer = 8;
	/// <summary>
	/// The index is the weapon ID. Index 0 is not sold, and the better weapon offer lists only
	/// index 2 onward.
	/// </summary>
	static readonly string[] Weapons = { "M40", "L96", "M82", "ETX50" };

	public static void Register()
	{
		// Scenes 2 and 3 share one builder, so both maps' levels get the same layout.
		EngineLoop.RegisterScene(1, MainMenu);
		EngineLoop.RegisterScene(2, Level);
		EngineLoop.RegisterScene(3, Level);
		// Each font name gets a Font at fonts/NAME and a Material at fonts/m_NAME.
		foreach (string font in new[] { "INFO_TEXT_IPAD1", "INFO_TEXT_IPAD3" })
		{
			Resources.Register("fonts/" + font, new Font { name = font });
			Resources.Register("fonts/m_" + font, new Material { name = "m_" + font });
		}
	}

	/// <summary>
	/// A null parent leaves the object at the scene root.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// For root objects the local position is the world position; returns the same object so calls
	/// can be chained.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent) { return Obj(name, parent).AddComponent<UISprite>(); }

	/// <summary>
	/// A button is a label plus a UIButton. Its text appears in Show, and its object name is what
	/// the "click" command matches.
	/// </summary>
	static GameObject Button(string name, GameObject parent, string text)
	{
		GameObject go = Label(name, parent, text).gameObject;
		go.AddComponent<UIButton>();
		return go;
	}

	/// <summary>
	/// Returns the added T so the caller can wire its fields at once.
	/// </summary>
	static T Button<T>(string name, GameObject parent, string text) where T : Component { return Button(name, parent, text).AddComponent<T>(); }

	/// <summary>
	/// A clip holds only a name and a length in seconds.
	/// </summary>
	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	/// <summary>
	/// Builds one one-second clip per name, in the given order.
	/// </summary>
	static AudioClip[] Clips(params string[] names) { return names.Select(n => Clip(n, 1f)).ToArray(); }

	static T Trigger<T>(string name, Vector3 position, Vector3 size) where T : Component
	{
		GameObject go = At(Obj(name), position.x, position.y, position.z);
		// Layer 2 is Unity's Ignore Raycast layer, so the weapon's aim ray passes through these
		// boxes.
		go.layer = 2;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return go.AddComponent<T>();
	}

	static void MainMenu()
	{
		// The main menu's one panel holds the map tiles, the shop button and the more games
		// button.
		GameObject menu = Obj("MenuPanel");
		MainMenu_Menu mainMenu = Obj("MainMenu").AddComponent<MainMenu_Menu>();
		mainMenu.menuParents = new[] { menu };
		// Map1 opens scene 2 with starsToUnlock 0. Map2 opens scene 3 with starsToUnlock 24 and is
		// also the unlock target of the map_city product.
		MapTile("Map1", menu, mainMenu, 2, 0, "graveyard");
		MainMenu_Menu_Play city = MapTile("Map2", menu, mainMenu, 3, 24, "city");

		GameObject shopPanel = Obj("ShopPanel");
		MainMenu_Shop_Menu shop = Obj("Shop").AddComponent<MainMenu_Shop_Menu>();
		shop.shopParents = new[] { shopPanel };
		MainMenu_Menu_Shop openShop = Button<MainMenu_Menu_Shop>("ShopButton", menu, "shop");
		openShop.button = openShop.gameObject;
		openShop.shopMenu = shop;
		openShop.mainMenu = mainMenu;
		MainMenu_Shop_Back back = Button<MainMenu_Shop_Back>("ShopBack", shopPanel, "back");
		back.button = back.gameObject;
		back.shopMenu = shop;
		back.mainMenu = mainMenu;
		// The restore button has no fields to wire.
		Button<MainMenu_Shop_Restore>("Restore", shopPanel, "restore purchases");
		shop.weaponButtons = new MainMenu_Shop_WeaponButton[Weapons.Length];
		// One entry shorter than Weapons because index 0 is not sold, so forSale[i - 1] holds
		// weapon i.
		StoreItem_Weapon[] forSale = new StoreItem_Weapon[Weapons.Length - 1];
		for (int i = 0; i < Weapons.Length; i++)
		{
			MainMenu_Shop_WeaponButton pick = Button<MainMenu_Shop_WeaponButton>(Weapons[i] + "Button", shopPanel, Weapons[i]);
			pick.label = pick.GetComponent<UILabel>();
			GameObject panel = Obj(Weapons[i] + "Panel");
			// Each weapon gets its own root panel; weaponID equals the index in Weapons, for
			// example 2 for M82.
			MainMenu_Shop_Weapon weapon = pick.weapon = panel.AddComponent<MainMenu_Shop_Weapon>();
			weapon.weaponParent = panel;
			weapon.weaponID = i;
			weapon.positionTween = panel.AddComponent<TweenPosition>();
			Label(Weapons[i] + "Name", panel, Weapons[i]);
			// Equip and buy buttons are named after the weapon, for example L96Equip and L96Buy.
			weapon.equipButton = Button<MainMenu_Shop_EquipWeapon>(Weapons[i] + "Equip", panel, "equip");
			weapon.equipButton.weapon = weapon;
			weapon.equipButton.buttonLabel = weapon.equipButton.GetComponent<UILabel>();
			weapon.equipButton.button = weapon.equipButton.GetComponent<UIButton>();
			weapon.equipButton.defaultLabelColor = Color.white;
			weapon.equipButton.equipedLabelColor = Color.yellow;
			weapon.buyButton = Button<MainMenu_Shop_BuyWeapon>(Weapons[i] + "Buy", panel, "buy");
			shop.weaponButtons[i] = pick;
			// Product IDs are the lower-cased weapon names, for example weapon_etx50.
			if (i > 0) forSale[i - 1] = new StoreItem_Weapon { productID = "weapon_" + Weapons[i].ToLowerInvariant(), weapon = weapon };
		}

		GameObject moreGames = Obj("MoreGamesPanel");
		Button<MainMenu_MoreGames_AppstoreButton>("AppstoreButton", moreGames, "our games");
		MainMenu_MoreGamesButton more = Button<MainMenu_MoreGamesButton>("MoreGamesButton", menu, "more games");
		more.guiParent = moreGames;
		more.mainMenu = mainMenu;
		more.positionTween = moreGames.AddComponent<TweenPosition>();
		// The back button has no parent, so it sits at the scene root rather than in the more
		// games panel.
		more.backButton = Button<MainMenu_MoreGames_BackButton>("MoreGamesBack", null, "back");
		more.backButton.mainMenu = mainMenu;
		more.backButton.moreGames = more;

		MainMenu_Purchase purchase = Obj("Purchase").AddComponent<MainMenu_Purchase>();
		// Both progress labels sit at the root, outside every panel.
		purchase.purchaseProgressAnchor = Label("PurchaseInProgress", null, "purchase in progress").gameObject;
		purchase.restoreProgressAnchor = Label("RestoreInProgress", null, "restore in progress").gameObject;
		purchase.weapons = forSale;
		// Only the city map is sold, and buying it unlocks the Map2 tile.
		purchase.levels = new[] { new StoreItem_Level { productID = "map_city", level = city } };
		Obj("GoogleIABManager").AddComponent<GoogleIABManager>();
		Obj("AdMob").AddComponent<AdMobInit>();
		Social_GameCenter services = Obj("GameServices").AddComponent<Social_GameCenter>();
		// These achievement IDs are the same ones the level scene gives the win menu for its
		// medals.
		services.allLeaderboards = new[] { "deadshot_main" };
		services.allAchievements = new[] { "medal_accuracy", "medal_efficiency" };
	}

	/// <summary>
	/// Builds a map button whose own label shows the map name, with child labels for the action and
	/// stars and four child sprites for the locked and unlocked looks.
	/// </summary>
	static MainMenu_Menu_Play MapTile(string name, GameObject menu, MainMenu_Menu mainMenu, int levelID, int starsToUnlock, string title)
	{
		MainMenu_Menu_Play tile = Button<MainMenu_Menu_Play>(name, menu, title);
		tile.button = tile.gameObject;
		tile.mainMenu = mainMenu;
		tile.levelID = levelID;
		tile.starsToUnlock = starsToUnlock;
		// Both child labels start empty.
		tile.buttonLabel = Label(name + "Action", tile.gameObject, "");
		tile.starsLabel = Label(name + "Stars", tile.gameObject, "");
		tile.nameLabel = tile.GetComponent<UILabel>();
		tile.labelUnlockedColor = Color.white;
		tile.labelLockedColor = Color.gray;
		tile.gradientSprite = Sprite(name + "Gradient", tile.gameObject);
		tile.lockSprite = Sprite(name + "Lock", tile.gameObject);
		tile.unlockedBackground = Sprite(name + "UnlockedBackground", tile.gameObject);
		tile.lockedBackground = Sprite(name + "LockedBackground", tile.gameObject);
		return tile;
	}

	static void Level()
	{
		// camera, player and HUD
		GameObject cameraObject = At(Obj("Main Camera"), 0f, 1.6f, 0f);
		// The MainCamera tag lets Camera.main find this camera for the weapons' aim ray and for
		// Show's screen offsets.
		cameraObject.tag = "MainCamera";
		Camera aim = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<MotionBlur>();
		cameraObject.AddComponent<BloomAndLensFlares>();
		cameraObject.AddComponent<GlowEffect>();
		Player_Camera playerCamera = Obj("PlayerCamera").AddComponent<Player_Camera>();
		playerCamera.aimCamera = aim;
		// The L96, M40 and M82 weapons overwrite these FOVs in their Start.
		playerCamera.defaultFOV = 40f;
		playerCamera.zoomFOV = 15f;
		UIViewport viewport = Obj("ScopeCamera").AddComponent<UIViewport>();
		viewport.gameObject.AddComponent<Camera>();
		viewport.sourceCamera = aim;
		// The scope corners are children of the camera, 0.2 m either side of centre and 1 m ahead.
		viewport.topLeft = At(Obj("ScopeTopLeft", cameraObject), -0.2f, 0.2f, 1f).transform;
		viewport.bottomRight = At(Obj("ScopeBottomRight", cameraObject), 0.2f, -0.2f, 1f).transform;
		GameObject crosshair = Obj("Crosshair");
		// The 64-pixel inset is centred on 480, 320 (448 + 32, 288 + 32).
		crosshair.AddComponent<GUITexture>().pixelInset = new Rect(448f, 288f, 64f, 64f);
		crosshair.AddComponent<CalculateGUITextureInset>().CalculateScale = true;

		GameObject player = Obj("Player");
		// Player_Manager, Player_Recoil and Player_ComboController are reached elsewhere through
		// their static Instance fields.
		Player_Manager manager = player.AddComponent<Player_Manager>();
		Player_Targeting targeting = player.AddComponent<Player_Targeting>();
		player.AddComponent<Player_Recoil>();
		Player_BulletTime bulletTime = player.AddComponent<Player_BulletTime>();
		Player_ComboController combo = player.AddComponent<Player_ComboController>();

		GameObject hud = Obj("HUD");
		// HUD_Timer writes whole seconds to this label.
		HUD_Timer timer = Label("Timer", hud, "").gameObject.AddComponent<HUD_Timer>();
		timer.label = timer.GetComponent<UILabel>();
		bulletTime.hudIcon = Obj("BulletTimeMeter", hud).AddComponent<HUD_BulletTime>();
		bulletTime.hudIcon.progress = bulletTime.hudIcon.gameObject.AddComponent<UISlider>();
		combo.guiParent = Obj("Combo", hud);
		combo.comboCounter = Label("ComboCounter", combo.guiParent, "1");
		combo.comboSlider = Obj("ComboTime", combo.guiParent).AddComponent<UISlider>();
		combo.excellentLabel = Label("Excellent", combo.guiParent, "");
		combo.excellentScaleTween = combo.excellentLabel.gameObject.AddComponent<TweenScale>();
		// The clips are named after these texts, so text and clip line up by index.
		combo.excellentTexts = new[] { "excellent", "awesome", "unstoppable", "godlike" };
		combo.excellentClips = Clips(combo.excellentTexts);
		combo.firstKillClips = Clips("first_kill");
		combo.excellentSoundSource = Obj("ExcellentSound").AddComponent<AudioSource>();
		HUD_HeadshotHitmarker hitmarker = Obj("Headshot").AddComponent<HUD_HeadshotHitmarker>();
		hitmarker.hitmarker = Sprite("Hitmarker", hitmarker.gameObject).gameObject;
		// The hitmarker fades its colour and scale over half a second.
		hitmarker.hitmarker.AddComponent<TweenColor>().duration = 0.5f;
		hitmarker.hitmarker.AddComponent<TweenScale>().duration = 0.5f;
		GUI_Ingame_PauseButton pauseButton = Button<GUI_Ingame_PauseButton>("PauseButton", hud, "pause");
		pauseButton.button = pauseButton.gameObject;
		GUI_ZoomButton zoom = Button<GUI_ZoomButton>("ZoomButton", hud, "zoom");
		zoom.button = zoom.gameObject;
		Obj("FireButton", hud).AddComponent<GUI_FireButton>();
		// The weapons move their scope instances under this object through HUD_Scope.Instance.
		GameObject scope = Obj("ScopeHUD");
		scope.AddComponent<HUD_Scope>();
		// The warning label starts at the root and is handed to the alarm trigger further down.
		GameObject warning = Label("ZombieWarning", null, "zombie alarm!").gameObject;
		GUI_Ingame ingame = Obj("IngameGUI").AddComponent<GUI_Ingame>();
		ingame.inGameGUI = new[] { hud };
		ingame.scopeTexture = scope;
		ingame.positionTweens = new[] { hud.AddComponent<TweenPosition>() };
		combo.ingameGUI = ingame;
		GUI_TouchController touch = Obj("TouchController").AddComponent<GUI_TouchController>();
		touch.ingameGUIAnchor = hud;
		touch.playerTargeting = targeting;
		HUD_LevelName levelName = Label("LevelName", null, "").gameObject.AddComponent<HUD_LevelName>();
		levelName.label = levelName.GetComponent<UILabel>();
		levelName.scaleTween = levelName.gameObject.AddComponent<TweenScale>();
		levelName.colorTween = levelName.gameObject.AddComponent<TweenColor>();
		levelName.colorTween.duration = 1.5f;
		GUI_FadePlane fade = Sprite("FadePlane", null).gameObject.AddComponent<GUI_FadePlane>();
		fade.planeTexture = fade.GetComponent<UISprite>();
		// The fade ends almost opaque black, at alpha 0.95.
		fade.endColor = new Color(0f, 0f, 0f, 0.95f);

		// pause menu, settings first so that they start before the menu hides them
		GameObject pausePanel = Obj("PausePanel");
		// Both settings labels start out reading "on".
		GUI_Pause_Settings_Music musicSetting = Button<GUI_Pause_Settings_Music>("Music", pausePanel, "music on");
		musicSetting.buttonLabel = musicSetting.GetComponent<UILabel>();
		GUI_Pause_Settings_Sound soundSetting = Button<GUI_Pause_Settings_Sound>("Sound", pausePanel, "sound on");
		soundSetting.buttonLabel = soundSetting.GetComponent<UILabel>();
		GUI_Pause_Settings_Sensitivity sensitivity = Obj("Sensitivity", pausePanel).AddComponent<GUI_Pause_Settings_Sensitivity>();
		// Plus and minus are plain buttons, a UILabel with a UIButton and no handler of their own.
		sensitivity.plusButton = Button("SensitivityPlus", sensitivity.gameObject, "+");
		sensitivity.minusButton = Button("SensitivityMinus", sensitivity.gameObject, "-");
		sensitivity.sensitivityLabel = Label("SensitivityLabel", sensitivity.gameObject, "sensitivity");
		// Chained assignment: the pause button and every pause panel button share this one
		// GUI_Pause_Menu.
		GUI_Pause_Menu pause = pauseButton.pauseMenu = Obj("PauseMenu").AddComponent<GUI_Pause_Menu>();
		pause.inGameGUI = ingame;
		pause.pauseMenu = new[] { pausePanel };
		pause.positionTween = pausePanel.AddComponent<TweenPosition>();
		GUI_Pause_Resume resume = Button<GUI_Pause_Resume>("Resume", pausePanel, "resume");
		resume.pauseMenu = pause;
		resume.inGameGUI = ingame;
		Button<GUI_Pause_Retry>("Retry", pausePanel, "retry").pauseMenu = pause;
		GUI_Pause_LevelMenu levelMenu = Button<GUI_Pause_LevelMenu>("LevelMenu", pausePanel, "level menu");
		levelMenu.pauseMenu = pause;
		levelMenu.inGameGUI = ingame;
		GUI_Pause_MainMenu pauseMainMenu = Button<GUI_Pause_MainMenu>("PauseMainMenu", pausePanel, "main menu");
		pauseMainMenu.pauseMenu = pause;
		// Scene 1 is the main menu scene registered in Register; every main menu button here
		// targets it.
		pauseMainMenu.mainMenuLevelID = 1;

		// level select
		GameObject selectPanel = Obj("LevelSelectPanel");
		GUI_LevelSelect_Menu select = levelMenu.levelSelectMenu = Obj("LevelSelect").AddComponent<GUI_LevelSelect_Menu>();
		select.levelSelectMenu = new[] { selectPanel };
		select.positionTween = selectPanel.AddComponent<TweenPosition>();
		// Twelve slots, matching Helper_Score.eventsPerLevel and the twelve spawn events built
		// below.
		select.buttons = new GUI_LevelSelect_Button[12];
		for (int i = 0; i < 12; i++)
		{
			string name = "Event" + (i + 1);
			GUI_LevelSelect_Button button = select.buttons[i] = Obj(name + "Slot", selectPanel).AddComponent<GUI_LevelSelect_Button>();
			button.levelSelectMenu = select;
			button.spawnEventID = i;
			// The unlocked button doubles as the slot's button. Shown event numbers are 1-based,
			// while spawnEventID is 0-based.
			button.button = button.unlockedButton = Button(name, button.gameObject, "event " + (i + 1));
			button.lockedButton = Button(name + "Locked", button.gameObject, "locked");
			button.starsButtons = new GameObject[3];
			// Three star variants per slot, labelled with one to three asterisks, for example
			// "event 2 **".
			for (int s = 0; s < 3; s++) button.starsButtons[s] = Button(name + "Stars" + (s + 1), button.gameObject, "event " + (i + 1) + " " + new string('*', s + 1));
			button.accuracyMedal = Sprite(name + "AccuracyMedal", button.gameObject);
			button.efficiencyMedal = Sprite(name + "EfficiencyMedal", button.gameObject);
		}
		GUI_LevelSelec_MainMenu selectMainMenu = Button<GUI_LevelSelec_MainMenu>("LevelSelectMainMenu", selectPanel, "main menu");
		selectMainMenu.levelSelectMenu = select;
		selectMainMenu.mainMenuLevelID = 1;

		// win, better weapon offer and game over
		GameObject winPanel = Obj("WinPanel");
		// Chained: this component is also the in-game GUI's winMenu.
		GUI_Win_Menu win = ingame.winMenu = Obj("WinMenu").AddComponent<GUI_Win_Menu>();
		// The score_count clip lasts 0.05 s.
		win.gameObject.AddComponent<AudioSource>().clip = Clip("score_count", 0.05f);
		win.winMenu = new[] { winPanel };
		win.positionTween = winPanel.AddComponent<TweenPosition>();
		win.positionTween.duration = 0.5f;
		win.levelNameLabel = Label("WinLevelName", winPanel, "");
		win.scoreText = Label("WinScore", winPanel, "0");
		win.highscoreText = Label("WinHighscore", winPanel, "0");
		win.bestComboText = Label("WinBestCombo", winPanel, "0");
		win.headshotText = Label("WinHeadshots", winPanel, "");
		win.accuracyText = Label("WinAccuracy", winPanel, "");
		win.stars = new UISprite[3];
		// Each star gets colour, rotation and scale tweens.
		for (int s = 0; s < 3; s++)
		{
			win.stars[s] = Sprite("WinStar" + (s + 1), winPanel);
			win.stars[s].gameObject.AddComponent<TweenColor>();
			win.stars[s].gameObject.AddComponent<TweenRotation>();
			win.stars[s].gameObject.AddComponent<TweenScale>();
		}
		win.starsSoundSource = Obj("WinStarSound", winPanel).AddComponent<AudioSource>();
		win.starsSoundSource.clip = Clip("star", 0.5f);
		win.accuracyMedal = Sprite("WinAccuracyMedal", winPanel);
		win.accuracyMedalAchievementID = "medal_accuracy";
		win.efficiencyMedal = Sprite("WinEfficiencyMedal", winPanel);
		win.efficiencyMedalAchievementID = "medal_efficiency";
		// The next button is stored as a GameObject, so its GUI_Win_Next is fetched again to wire
		// winMenu.
		win.nextButton = Button<GUI_Win_Next>("WinNext", winPanel, "next").gameObject;
		win.nextButton.GetComponent<GUI_Win_Next>().winMenu = win;
		GUI_Win_Retry winRetry = win.retryButton = Button<GUI_Win_Retry>("WinRetry", winPanel, "retry");
		winRetry.winMenu = win;
		winRetry.inGameGUI = ingame;
		GUI_Win_LevelSelect winSelect = Button<GUI_Win_LevelSelect>("WinLevelSelect", winPanel, "level select");
		winSelect.winMenu = win;
		winSelect.levelSelectMenu = select;
		GUI_Win_MainMenu winMainMenu = Button<GUI_Win_MainMenu>("WinMainMenu", winPanel, "main menu");
		winMainMenu.winMenu = win;
		winMainMenu.mainMenuLevelID = 1;

		GameObject offerPanel = Obj("BetterWeaponPanel");
		// Chained: the win retry button's betterWeaponPopup is this offer.
		GUI_Win_BuyBetterWeapon offer = winRetry.betterWeaponPopup = Obj("BetterWeapon").AddComponent<GUI_Win_BuyBetterWeapon>();
		offer.buyWeaponMenu = new[] { offerPanel };
		offer.weaponNameLabel = Label("BetterWeaponName", offerPanel, "");
		// Icons only for the weapons from index 2 on (M82 and ETX50), each keeping its name from
		// Weapons.
		offer.weapons = Weapons.Skip(2).Select(w => new GUI_Win_BuyBetterWeapon.WeaponIcon { name = w, sprite = Sprite("BetterWeapon" + w, offerPanel).gameObject }).ToArray();
		offer.yesButton = Button("BetterWeaponYes", offerPanel, "yes");
		offer.noButton = Button("BetterWeaponNo", offerPanel, "no");
		// The shop loader prefab carries GUI_GoToShop, and the offer's main menu target is scene
		// 1.
		offer.shopLoaderPrefab = EngineLoop.Prefab(() => new GameObject("ShopLoader"));
		offer.shopLoaderPrefab.AddComponent<GUI_GoToShop>();
		offer.mainMenuLevelID = 1;

		GameObject overPanel = Obj("GameOverPanel");
		// Chained: this component is also the in-game GUI's gameOverMenu.
		GUI_GameOver_Menu over = ingame.gameOverMenu = Obj("GameOverMenu").AddComponent<GUI_GameOver_Menu>();
		over.gameOverMenu = new[] { overPanel };
		over.levelNameLabel = Label("GameOverLevelName", overPanel, "");
		over.positionTween = overPanel.AddComponent<TweenPosition>();
		over.nextButton = Button<GUI_GameOver_Next>("GameOverNext", overPanel, "next");
		over.nextButton.button = over.nextButton.gameObject;
		over.nextButton.gameOverMenu = over;
		Button<GUI_GameOver_Retry>("GameOverRetry", overPanel, "retry").gameOverMenu = over;
		GUI_GameOver_LevelSelect overSelect = Button<GUI_GameOver_LevelSelect>("GameOverLevelSelect", overPanel, "level select");
		overSelect.gameOverMenu = over;
		overSelect.levelSelectMenu = select;
		GUI_GameOver_MainMenu overMainMenu = Button<GUI_GameOver_MainMenu>("GameOverMainMenu", overPanel, "main menu");
		overMainMenu.gameOverMenu = over;
		overMainMenu.mainMenuLevelID = 1;

		// the world: ground, back wall, spawners with their routes, enemies and the spawn events
		PhysicMaterial concrete = new PhysicMaterial("concrete"), wood = new PhysicMaterial("wood");
		// A 100 m slab whose top face is at y 0, spanning z from -20 to 80.
		BoxCollider ground = At(Obj("Ground"), 0f, -0.5f, 30f).AddComponent<BoxCollider>();
		ground.size = new Vector3(100f, 1f, 100f);
		ground.sharedMaterial = concrete;
		// A wall 10 m high standing on the ground at z 70, behind the spawners at z 40.
		BoxCollider fence = At(Obj("Fence"), 0f, 5f, 70f).AddComponent<BoxCollider>();
		fence.size = new Vector3(100f, 10f, 1f);
		fence.sharedMaterial = wood;

		Level_Manager level = Obj("Level").AddComponent<Level_Manager>();
		level.inGameGUI = ingame;
		level.gameOverMenu = over;
		level.winMenu = win;
		Level_Timer levelTimer = level.gameObject.AddComponent<Level_Timer>();
		levelTimer.timerGUI = timer;
		// Each level lasts 60 seconds.
		levelTimer.levelTime = 60f;

		// Six spawners, at x -10, -6, -2, 2, 6 and 10, all at z 40.
		Enemy_Spawner[] spawners = new Enemy_Spawner[6];
		for (int i = 0; i < spawners.Length; i++)
		{
			float x = -10f + 4f * i;
			GameObject spawner = At(Obj("Spawner" + (i + 1)), x, 0f, 40f);
			Enemy_WaypointPath path = spawner.AddComponent<Enemy_WaypointPath>();
			// Routes close in on the centre line. For example, spawner 1 at x -10 goes to (-10,
			// 28), then (-5, 15), then (-2.5, 4) in x and z.
			path.waypoints = new[] { At(Obj("Waypoint" + (i + 1) + "a"), x, 0f, 28f).transform, At(Obj("Waypoint" + (i + 1) + "b"), x / 2f, 0f, 15f).transform, At(Obj("Waypoint" + (i + 1) + "c"), x / 4f, 0f, 4f).transform };
			spawners[i] = spawner.AddComponent<Enemy_Spawner>();
			spawners[i].waypointPath = path;
		}

		// Every enemy shares the one walk clip and the two hit clips.
		AnimationClip walk = new AnimationClip { name = "walk" };
		AnimationClip[] hits = { new AnimationClip { name = "HitA" }, new AnimationClip { name = "HitB" } };
		Enemy_Controller[] enemies = new Enemy_Controller[5];
		Enemy_Health[] healths = new Enemy_Health[enemies.Length];
		for (int i = 0; i < enemies.Length; i++)
		{
			string name = "Zombie" + (i + 1);
			GameObject enemy = Obj(name);
			enemy.tag = "Enemy";
			enemy.layer = EnemyLayer;
			// The body box stands on the ground, from y 0 to 1.6.
			BoxCollider body = enemy.AddComponent<BoxCollider>();
			body.center = new Vector3(0f, 0.8f, 0f);
			body.size = new Vector3(0.6f, 1.6f, 0.4f);
			// The head sphere spans y 1.55 to 1.95 in the enemy's space, overlapping the body
			// box's top 5 cm.
			GameObject head = At(Obj(name + "Head", enemy), 0f, 1.75f, 0f);
			head.tag = "Enemy";
			// Same tag and layer as the body, so the head matches the same enemy layer mask.
			head.layer = EnemyLayer;
			SphereCollider headCollider = head.AddComponent<SphereCollider>();
			headCollider.radius = 0.15f;
			GameObject model = Obj(name + "Model", enemy);
			model.AddComponent<Animation>();
			enemy.AddComponent<Animator>();
			enemy.AddComponent<AudioSource>();
			enemy.AddComponent<Level_SoundSource>();
			Enemy_Health health = healths[i] = enemy.AddComponent<Enemy_Health>();
			// A single body collider; Show reads bodyCollider[0].
			health.bodyCollider = new Collider[] { body };
			health.headCollider = headCollider;
			Enemy_Animator animator = enemy.AddComponent<Enemy_Animator>();
			animator.modelMesh = model.transform;
			animator.moveAnimation = walk;
			animator.hitAnimations = hits;
			enemy.AddComponent<Enemy_Movement>();
			Enemy_Controller controller = enemies[i] = enemy.AddComponent<Enemy_Controller>();
			controller.animProperties = new AnimationProperties { hitAnims = hits };
			controller.shouts = Clips("shout1", "shout2");
			// Spawn delays are 0.5, 1.5, 2.5, 3.5 and 4.5 s in index order.
			controller.spawnDelay = 0.5f + i;
			// Odd indexes, Zombie2 and Zombie4, wear headgear.
			if (i % 2 == 1)
			{
				Enemy_HeadGear gear = enemy.AddComponent<Enemy_HeadGear>();
				gear.health = health;
				gear.modelHeadGear = Obj(name + "Helmet", head);
				// The flying helmet is a separate root object with a Rigidbody, kept inactive.
				gear.headGearTransform = Obj(name + "FlyingHelmet").transform;
				gear.headGearTransform.gameObject.AddComponent<Rigidbody>();
				gear.headGearTransform.gameObject.SetActive(false);
				gear.ragdollHeadGear = Obj(name + "RagdollHelmet").transform;
				gear.clips = Clips("helmet_off");
			}
		}
		// The enemy manager gets all five health components.
		Obj("EnemyManager").AddComponent<Enemy_Manager>().healthScripts = healths;
		level.enemySpawnEvents = new Enemy_SpawnEvent[12];
		for (int i = 0; i < 12; i++)
		{
			Enemy_SpawnEvent spawnEvent = level.enemySpawnEvents[i] = Obj("SpawnEvent" + (i + 1)).AddComponent<Enemy_SpawnEvent>();
			// Event i uses the first 2 + i / 4 enemies: two in events 1 to 4, three in 5 to 8,
			// four in 9 to 12. Zombie5 is in no event.
			spawnEvent.enemies = enemies.Take(2 + i / 4).ToArray();
			spawnEvent.spawners = spawners;
			// Three, four or five enemies may reach the target, rising every four events.
			spawnEvent.maxEnemiesReachedTarget = 3 + i / 4;
			// For example, event 1 (i 0) needs 200, 500 and 900, and event 12 (i 11) needs 1300,
			// 2150 and 3100.
			spawnEvent.starsScores = new[] { 200 + 100 * i, 500 + 150 * i, 900 + 200 * i };
		}
		// The first spawn event starts active.
		level.activeSpawnEvent = level.enemySpawnEvents[0];

		// the weapons, their projectiles, scopes, tracer, particles and sounds
		Player_Weapon_SoundEffects sounds = Obj("HitSounds").AddComponent<Player_Weapon_SoundEffects>();
		sounds.gameObject.AddComponent<AudioSource>();
		sounds.gameObject.AddComponent<Level_SoundSource>();
		// One clip per enum name, in enum order, which is the order PlayHitSurfaceClip indexes by.
		sounds.hitSurfaceClips = Clips(Enum.GetNames(typeof(Audio_HitSurfaceType)));
		GameObject tracerObject = Obj("Tracer");
		tracerObject.AddComponent<LineRenderer>();
		Player_Weapon_Tracer tracer = tracerObject.AddComponent<Player_Weapon_Tracer>();
		ParticleSystem[] blood = { Obj("BloodParticles").AddComponent<ParticleSystem>() };
		ParticleSystem[] headshot = { Obj("HeadshotParticles").AddComponent<ParticleSystem>() };
		// Each physic material gets its own particles and a sound type parsed from its name, for
		// example "wood" to Wood.
		MaterialHitParticles[] surfaces = new[] { concrete, wood }.Select(m => new MaterialHitParticles { mat = m, particles = Obj(m.name + "Particles").AddComponent<ParticleSystem>(), audioType = (Audio_HitSurfaceType)Enum.Parse(typeof(Audio_HitSurfaceType), m.name, true) }).ToArray();
		// Only ETX50 projectiles get this explosion prefab.
		GameObject explosion = EngineLoop.Prefab(() => new GameObject("Explosion"));
		// weapons[i] is the weapon with ID i, in Weapons order.
		manager.weapons = new GameObject[Weapons.Length];
		for (int i = 0; i < Weapons.Length; i++)
		{
			// Each weapon is a child of the camera, sitting at its origin.
			GameObject weaponObject = manager.weapons[i] = At(Obj("Weapon" + Weapons[i], cameraObject), 0f, 0f, 0f);
			weaponObject.AddComponent<AudioSource>();
			weaponObject.AddComponent<Level_SoundSource>();
			// Looks the weapon type up by name, for example Player_Weapon_M40, in the assembly
			// named Game. Its fields are then set through dynamic, resolved at run time.
			dynamic weapon = weaponObject.AddComponent(Type.GetType("Player_Weapon_" + Weapons[i] + ", Game"));
			// The muzzle sits 5 cm below and 30 cm ahead of the weapon origin.
			weapon.muzzleTransform = At(Obj(Weapons[i] + "Muzzle", weaponObject), 0f, -0.05f, 0.3f).transform;
			// All four weapons share the same tracer, blood, headshot and surface particle
			// objects.
			weapon.tracer = tracer;
			weapon.enemyHitParticles = blood;
			weapon.enemyHeadHitParticles = headshot;
			weapon.hitParticles = surfaces;
			weapon.fireSound = Clip("shot_" + Weapons[i], 0.8f);
			weapon.defaultFOV = 40f;
			// Zoom FOV narrows by 3 per weapon: 15, 12, 9 and 6 for M40, L96, M82 and ETX50.
			weapon.zoomFOV = 15f - 3f * i;
			// recoilRandom is not set here, so it keeps the weapon's default.
			weapon.recoil = new Vector2(0f, 1.5f);
			// Copied into a per-iteration local so each prefab lambda captures its own model, not
			// the shared loop variable i.
			string model = Weapons[i];
			weapon.scopePrefab = EngineLoop.Prefab(() => new GameObject("Scope" + model));
			weapon.projectilePrefab = EngineLoop.Prefab(() =>
			{
				GameObject shot = new GameObject("Projectile" + model);
				// The projectile's Rigidbody has no gravity.
				shot.AddComponent<Rigidbody>().useGravity = false;
				shot.AddComponent<Renderer>();
				dynamic projectile = shot.AddComponent(Type.GetType("Player_Projectile_" + model + ", Game"));
				projectile.speed = 150f;
				projectile.startDropDistance = 60f;
				// Enemies are found on layer 8 and obstacles on layer 0, the default layer where
				// the ground and fence sit.
				projectile.enemyLayers = (LayerMask)(1 << EnemyLayer);
				projectile.obstacleLayers = (LayerMask)1;
				if (model == "ETX50") projectile.explosionPrefab = explosion;
				return shot;
			});
		}

		// music, sound triggers, score triggers and a goo pile on the middle routes
		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		Level_MusicPlayer musicPlayer = music.AddComponent<Level_MusicPlayer>();
		// Clip lengths are 30, 40 and 8 seconds.
		musicPlayer.startTheme = Clip("start_theme", 30f);
		musicPlayer.buildupTheme = Clip("buildup_theme", 40f);
		musicPlayer.endTheme = Clip("end_theme", 8f);
		music.AddComponent<Level_MusicSource>();
		// A box spanning z 5 to 11 and x -20 to 20, 2 m high. Every route's last leg, from z 15 to
		// z 4, crosses it.
		Level_ZombieAlarmTrigger alarm = Trigger<Level_ZombieAlarmTrigger>("AlarmZone", new Vector3(0f, 1f, 8f), new Vector3(40f, 2f, 6f));
		AudioSource siren = alarm.gameObject.AddComponent<AudioSource>();
		siren.clip = Clip("alarm", 2f);
		// The siren loops.
		siren.loop = true;
		alarm.gameObject.AddComponent<Level_SoundSource>();
		alarm.warningGUIAnchor = warning;
		alarm.pauseMenu = pause;
		// Spans z 31 to 33, crossed between the spawners at z 40 and the first waypoints at z 28.
		Trigger<Level_ScoreController>("MaxScoreZone", new Vector3(0f, 1f, 32f), new Vector3(40f, 2f, 2f));
		// Spans z 19 to 21, on the leg from z 28 to z 15.
		Trigger<Player_ScoreController>("PlayerScoreZone", new Vector3(0f, 1f, 20f), new Vector3(40f, 2f, 2f));
		// The pile sits at z 15 on the centre line. The second waypoints of spawners 3 and 4 lie 1
		// m from its centre, and those of spawners 2 and 5 lie exactly on its 3 m edge.
		GameObject goo = At(Obj("GooPile"), 0f, 0f, 15f);
		// Ignore Raycast, like the triggers, so aim rays pass through the pile.
		goo.layer = 2;
		SphereCollider gooArea = goo.AddComponent<SphereCollider>();
		gooArea.isTrigger = true;
		gooArea.radius = 3f;
		goo.AddComponent<iTweenEvent>().tweenName = "off";
		Level_SlowingGooPile pile = goo.AddComponent<Level_SlowingGooPile>();
		// The mask for layer 8, the enemies.
		pile.enemyLayers = 1 << EnemyLayer;
		pile.radius = 3f;
		pile.lifeTime = 45f;
	}
}
