// The host's part: the menu and level scenes, built from the game's classes and wired as the Unity
// scenes would be. Sprites and clips are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code. Index 0 is "menu", and 1 to Levels are "level1" to "level4", which
/// all use the same level builder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This is also the number of level tiles on the menu. The tiles are numbered 0 to 3, while the
	/// level scenes are 1 to 4.
	/// </summary>
	public const int Levels = 4;

	/// <summary>
	/// These template objects are shared between BuildLevel and MakeCar. BuildLevel creates them
	/// before it makes any car; in the menu they are null, so menu cars get no corpse, sparks or
	/// explosion.
	/// </summary>
	static GameObject corpse, sparks, explosion;

	/// <summary>With free, the menu is the free version's: FreeVersionHandler.IsFree is on.</summary>
	public static void Register(bool free = false)
	{
		// The lambda captures free, so each reload of the menu, such as returning from a level,
		// builds it with the same setting.
		EngineHost.AddScene(0, "menu", () => BuildMenu(free));
		for (int i = 1; i <= Levels; i++) EngineHost.AddScene(i, "level" + i, BuildLevel);
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		// Without a parent the object is a root. LoadScene wakes the new roots after the build,
		// and Refresh reaches their children from there.
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Makes a named child of parent and returns the new component of type T.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

	/// <summary>
	/// A template starts inactive, so its behaviours never Awake. Clone copies the active flag, so
	/// copies of it start inactive as well.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var go = Make(name);
		go.SetActive(false);
		return go;
	}

	static Button MakeButton(string name, GameObject parent, UnityAction click)
	{
		var button = Add<Button>(name, parent);
		button.image = button.gameObject.AddComponent<Image>();
		// A null click adds no listener; the callers that pass null add their own listener
		// afterwards or want a button that does nothing.
		if (click != null) button.onClick.AddListener(click);
		return button;
	}

	static UIState State(EState state, GameObject screen) => new UIState { State = state, Obj = screen };

	/// <summary>
	/// Guns get their damage through HeatShooter and have bullet damage 0, while rockets get it
	/// through their Bullet template and have HeatShooter damage 0. Each weapon has its own
	/// inactive bullet template.
	/// </summary>
	static Weapon MakeWeapon(string name, GameObject car, int damage, int bulletDamage)
	{
		var weapon = Add<Weapon>(name, car);
		weapon.HeatWeapon = weapon.gameObject.AddComponent<HeatWeapon>();
		weapon.HeatWeapon.MaxHeat = 1;
		weapon.HeatShooter = weapon.gameObject.AddComponent<HeatShooter>();
		weapon.HeatShooter.Damage = damage;
		weapon.ClipsShooter = weapon.gameObject.AddComponent<ClipsShooter>();
		weapon.ClipsShooter.BulletPrefab = Prefab(name + "Bullet");
		weapon.ClipsShooter.BulletPrefab.AddComponent<Bullet>().Damage = bulletDamage;
		return weapon;
	}

	static CarManager MakeCar(string name, GameObject parent, string tag, CarSetup setup, int hp)
	{
		var go = Make(name, parent);
		// The tag decides the car's role in CarManager.OnEnable: "Player" becomes PlayerInstance,
		// and any other tag registers with BotManager.Instance when one exists.
		go.tag = tag;
		var car = go.AddComponent<CarManager>();
		car.Setup = setup;
		car.ObjectRenderer = go.AddComponent<Renderer>();
		car.AIFollower = go.AddComponent<AIFollower>();
		car.Selector = go.AddComponent<TargetSelector>();
		// Indices 0 and 1 in these arrays are the values that CarSetup.FirstWeapon and
		// SecondWeapon select. DoSetup activates only the chosen one and deactivates the rest.
		car.FirstWeapons = new[] { MakeWeapon(name + "Gun0", go, 10, 0), MakeWeapon(name + "Gun1", go, 25, 0) };
		car.SecondWeapons = new[] { MakeWeapon(name + "Rocket0", go, 0, 30), MakeWeapon(name + "Rocket1", go, 0, 60) };
		var hpObject = go.AddComponent<Destroyable>();
		hpObject.Manager = car;
		hpObject.MaxHP = hp;
		hpObject.Corpse = corpse;
		hpObject.OnGetDamage = new CarManagerEvent();
		hpObject.OnDestroy = new CarManagerEvent();
		car.DestroyableObject = hpObject;
		var damager = go.AddComponent<CollisionDamager>();
		damager.Manager = car;
		damager.DamagePrefab = sparks;
		var destroyer = go.AddComponent<Destroyer>();
		destroyer.Manager = car;
		destroyer.Prefab = explosion;
		// Connects destruction to Destroyer.Kill, so a car whose Destroyable fires OnDestroy is
		// handled by its Destroyer.
		hpObject.OnDestroy.AddListener(destroyer.Kill);
		return car;
	}

	static void BuildMenu(bool freeVersion)
	{
		// Clears the templates left from a level, so menu cars never point at objects destroyed by
		// the scene change.
		corpse = sparks = explosion = null;
		var root = Make("Menu");
		var ui = root.AddComponent<UIController>();
		var menu = root.AddComponent<MenuInterface>();
		root.AddComponent<MenuNavigation>();
		root.AddComponent<StartSkip>();
		var nmenu = root.AddComponent<NMenu>();
		var sound = root.AddComponent<SoundPlayer>();
		sound.Source = root.AddComponent<AudioSource>();
		sound.Clips = new[] { new AudioClip { name = "change_weapon" }, new AudioClip { name = "weapon_buy" } };
		var buy = root.AddComponent<BuyPanelInterface>();
		var free = root.AddComponent<FreeVersionHandler>();
		free.IsFree = freeVersion;
		var start = Make("StartScreen");
		var cars = Make("CarScreen");
		var levels = Make("LevelScreen");
		var modes = Make("ModeScreen");
		// The menu starts on the start screen, and States pairs each menu EState with the screen
		// object it shows.
		ui.CurrentState = EState.MenuStart;
		ui.States = new[] { State(EState.MenuStart, start), State(EState.MenuCarSelect, cars),
			State(EState.MenuLevelSelect, levels), State(EState.MenuModeSelect, modes) };
		menu.UI = ui;

		// Settings and SettingsBack only change NMenu.State; the SettingsPanel's StateLinker is
		// tied to the Settings state.
		MakeButton("Play", start, menu.PlayButton_Click);
		MakeButton("Settings", start, nmenu.OnSettingsButton_Click);
		MakeButton("SettingsBack", start, nmenu.OnBackButton_Click);
		var scores = Add<Text>("Scores", start);
		scores.gameObject.AddComponent<TotalScoresInterface>().text = scores;
		Add<TotalProgressInterface>("Progress", start).gameObject.AddComponent<Text>();
		Add<Text>("RewardTimer", start).gameObject.AddComponent<SimpleRewardTimer>();
		Add<Image>("ModeIcon", start).gameObject.AddComponent<ModeHandler>();
		var settings = Add<StateLinker>("SettingsPanel", start);
		settings.State = NMenu.NMenuState.Settings;
		settings.Elements = new Graphic[] { settings.gameObject.AddComponent<Image>() };
		start.AddComponent<ObjectLinker>().Linked = new[] { Make("StartBackground") };
		free.ObjToDisable = new[] { Make("FullVersionBadge", start) };

		var changer = cars.AddComponent<SetupChanger>();
		changer.AllSetup = true;
		// Car0 has CarCost 0 and Car1 costs 300. Both keep the default weapon indices of -1, and
		// DoSetup is not called on menu cars.
		changer.Managers = new[] {
			MakeCar("Car0", cars, "Untagged", new CarSetup { FirstWeapon1Cost = 100, SecondWeapon0Cost = 50,
				SecondWeapon1Cost = 150, ArmorCost = 80, ArmorDamageAdd = 2 }, 100),
			MakeCar("Car1", cars, "Untagged", new CarSetup { CarCost = 300, FirstWeapon1Cost = 200,
				SecondWeapon1Cost = 100, ArmorDamageAdd = 1.5f }, 200) };
		foreach (var car in changer.Managers) car.gameObject.AddComponent<MouseRotate>().DirectMode = true;
		changer.LeftCar = new[] { MakeButton("CarLeft", cars, changer.Previous) };
		changer.RightCar = new[] { MakeButton("CarRight", cars, changer.Next) };
		// This one Next button is shared: it moves the menu on, and it is also given to the
		// SetupChanger and the buy panel as their next button.
		var next = MakeButton("CarNext", cars, menu.Next);
		changer.NextButton = new[] { next };
		MakeButton("CarBack", cars, menu.Back);
		changer.ArmorSelected = Add<Image>("ArmorSelected", cars);
		changer.NextFirstWeapon = MakeButton("NextFirstWeapon", cars, null);
		changer.NextSecondWeapon = MakeButton("NextSecondWeapon", cars, null);
		changer.NextFirstWeaponHardlock = Add<Image>("FirstWeaponHardlock", cars);
		changer.NextSecondWeaponHardlock = Add<Image>("SecondWeaponHardlock", cars);
		var firstStats = Add<WeaponStatsInterface>("FirstWeaponStats", cars);
		var secondStats = Add<WeaponStatsInterface>("SecondWeaponStats", cars);
		firstStats.Bar = firstStats.gameObject.AddComponent<RectTransform>();
		secondStats.Bar = secondStats.gameObject.AddComponent<RectTransform>();
		// Elements are in the order armor, FW0, FW1, SW0, SW1. The next line builds GElements from
		// the same buttons' images, so both arrays line up index for index.
		changer.Elements = new[] { MakeButton("Armor", cars, changer.SwitchArmor),
			Selector("FW0", cars, WeaponSet.First, 0, firstStats), Selector("FW1", cars, WeaponSet.First, 1, firstStats),
			Selector("SW0", cars, WeaponSet.Second, 0, secondStats), Selector("SW1", cars, WeaponSet.Second, 1, secondStats) };
		changer.GElements = changer.Elements.Select(b => (Graphic)b.image).ToArray();
		var carStats = Add<CarStatsInterface>("CarStats", cars);
		carStats.Bar = carStats.gameObject.AddComponent<RectTransform>();
		carStats.Coeff = 0.5f;
		buy.Panel = Make("BuyPanel", cars);
		buy.NextButton = new[] { next.gameObject };
		buy.Cost = Add<Text>("Cost", buy.Panel);
		buy.BuyButton = MakeButton("Buy", buy.Panel, buy.Buy);
		buy.BuyButtonInactive = MakeButton("BuyInactive", buy.Panel, null);
		// Makes this the one button that the click command refuses.
		buy.BuyButtonInactive.interactable = false;
		MakeButton("Cancel", buy.Panel, buy.Cancel);

		// Tiles Level0 to Level3 get LevelIndex 0 to 3, each with a normal sprite, a "_hard"
		// sprite, a progress text and a pass indicator.
		for (int i = 0; i < Levels; i++)
		{
			var tile = MakeButton("Level" + i, levels, null).gameObject.AddComponent<ModeSelectorInterface>();
			tile.Menu = menu;
			tile.LevelIndex = i;
			tile.LevelSprite = new Sprite { name = "level" + i };
			tile.LevelSprite2 = new Sprite { name = "level" + i + "_hard" };
			tile.ProgressText = Add<Text>("Level" + i + "Progress", tile.gameObject);
			tile.PassIndicator = Make("Level" + i + "Passed", tile.gameObject);
			// The listener is added after the tile is filled in, so StartSelect runs on a fully
			// set tile.
			tile.GetComponent<Button>().onClick.AddListener(tile.StartSelect);
		}
		MakeButton("LevelBack", levels, menu.Back);

		// Object names come from ELevelType.ToString, so the two mode buttons are named "Stardard"
		// and "Hard".
		menu.ModeSelectors = new[] { Mode(ELevelType.Stardard, modes), Mode(ELevelType.Hard, modes) };
		MakeButton("ModeBack", modes, menu.Back);
	}

	/// <summary>
	/// A button that carries a WeaponSelectorInterface for the given set and index, sharing a stats
	/// panel and owning a "&lt;name&gt;Selected" child.
	/// </summary>
	static Button Selector(string name, GameObject screen, WeaponSet type, int index, WeaponStatsInterface stats)
	{
		var button = MakeButton(name, screen, null);
		var selector = button.gameObject.AddComponent<WeaponSelectorInterface>();
		selector.Type = type;
		selector.Index = index;
		selector.Stats = stats;
		selector.SelectedElement = Make(name + "Selected", button.gameObject);
		button.onClick.AddListener(selector.Click);
		return button;
	}

	/// <summary>
	/// A mode button whose LevelSelectorElement holds the type, the button itself and a
	/// "&lt;type&gt;Passed" indicator.
	/// </summary>
	static LevelSelectorElement Mode(ELevelType type, GameObject screen)
	{
		var button = MakeButton(type.ToString(), screen, null);
		var mode = button.gameObject.AddComponent<LevelSelectorElement>();
		mode.Type = type;
		mode.LevelButton = button;
		mode.PassIndicator = Make(type + "Passed", button.gameObject);
		button.onClick.AddListener(mode.OnClick);
		return mode;
	}

	static void BuildLevel()
	{
		var root = Make("Game");
		// GameMechanics.Start multiplies this by GlobalConfig.GetTimeMod. At a mod of 1 that is 60
		// seconds, which is 1800 frames of 1/30 second.
		root.AddComponent<GameMechanics>().LevelTime = 60;
		root.AddComponent<GameEndHandler>();
		root.AddComponent<NGameMenu>();
		root.AddComponent<PlayerRespawner>();
		var places = root.AddComponent<ScenePlaces>();
		places.Particles = Make("Particles").transform;
		places.Bots = Make("Bots").transform;
		// These templates must exist before the MakeCar calls below, which copy the current values
		// into each car's Destroyable, CollisionDamager and Destroyer.
		corpse = Prefab("Corpse");
		sparks = Prefab("Sparks");
		explosion = Prefab("Explosion");

		// The bot template has a default CarSetup, so both weapon indices are -1, and it has 30
		// HP. Because it is kept inactive, its CarManager never runs OnEnable and is not counted
		// among the cars or bots.
		var bot = MakeCar("Bot", null, "Bot", new CarSetup(), 30);
		bot.gameObject.SetActive(false);
		var bots = root.AddComponent<BotManager>();
		// With only one entry and a chance of 1, every spawned bot comes from this template.
		bots.Prefabs = new[] { new PrefabWithChance { Prefab = bot.gameObject, Chance = 1 } };
		bots.MaxBots = 2;
		bots.ShooterChance = 0.5f;
		bots.SecondWeaponChance = 0.5f;
		bots.SArmorChance = 0.5f;
		// The spawn points are named objects at x = -40, 0 and 40 (i = 0, 1, 2), all at z 40. The
		// spawn command finds one by name, as in "spawn SpawnPoint1".
		for (int i = 0; i < 3; i++) Make("SpawnPoint" + i).transform.position = new Vector3(40 * i - 40, 0, 40);

		// The player's Setup is the GlobalConfig.CURRENT_SETUP object itself, so menu changes to
		// it carry over. DoSetup mounts its weapons while the scene is being built.
		var player = MakeCar("Player", null, "Player", GlobalConfig.CURRENT_SETUP, 100);
		player.DoSetup();
		player.gameObject.AddComponent<TouchInterface>().HorizontalZones = 4;
		player.gameObject.AddComponent<ZonesInputInterface>();

		var ui = Make("LevelUI").AddComponent<UIController>();
		var game = Make("GameScreen");
		var pause = Make("PauseScreen");
		var end = Make("EndScreen");
		ui.CurrentState = EState.GameUI;
		ui.States = new[] { State(EState.GameUI, game), State(EState.PauseUI, pause), State(EState.EndUI, end) };
		// The level's pause, resume, restart and menu buttons all call the UIController, which is
		// separate from NGameMenu's own handlers.
		MakeButton("Pause", game, ui.Pause);
		MakeButton("Resume", pause, ui.Resume);
		MakeButton("PauseRestart", pause, ui.Restart);
		MakeButton("PauseMenu", pause, ui.GoToMenu);
		MakeButton("EndRestart", end, ui.Restart);
		MakeButton("EndMenu", end, ui.GoToMenu);
	}
}
