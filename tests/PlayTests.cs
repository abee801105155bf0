/*
 * Plays each feature end to end: every test writes prefs, loads a scene through the GameTest
 * helpers, drives it with typed commands such as click, key, touch, frames, spawn, collide and
 * send, then checks active screens, component fields and GlobalConfig statics. Restart rereads the
 * same prefs file, so assertions after it show what the game saved rather than what it held in
 * memory. Several tests set GlobalConfig before Open so the scene starts with those values; the
 * base constructor puts back level 0, Stardard, Easy and a new CarSetup for the next test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game offers, played through the example's scenes.</summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Screens keeps only the active ones of these, so each equality check also proves that no
	/// other menu panel is showing.
	/// </summary>
	static readonly string[] MenuScreens = { "StartScreen", "CarScreen", "LevelScreen", "ModeScreen" };

	[Fact]
	public void MenuFlow_FirstStartPlayGoesStraightIntoTheGame()
	{
		// played: false leaves FIRST_START_DONE out of the prefs, so this is a first start and
		// Play is expected to skip the car and level screens and load level1 at once.
		Open(played: false);
		Run("click Play");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void MenuFlow_ScreensLeadToTheChosenLevelAndMode()
	{
		Open(prefs: "LEVEL_2=1\n");
		Assert.Equal(new[] { "StartScreen" }, Screens(MenuScreens));
		// Each click is expected to show exactly one panel: Play opens CarScreen, CarBack returns
		// to StartScreen, CarNext and a level button open ModeScreen, and ModeBack returns to
		// LevelScreen.
		Run("click Play");
		Assert.Equal(new[] { "CarScreen" }, Screens(MenuScreens));
		Run("click CarBack");
		Assert.Equal(new[] { "StartScreen" }, Screens(MenuScreens));
		Run("click Play", "click CarNext", "click Level2");
		Assert.Equal(new[] { "ModeScreen" }, Screens(MenuScreens));
		Run("click ModeBack");
		Assert.Equal(new[] { "LevelScreen" }, Screens(MenuScreens));
		// With this prefs line Level2 can be chosen; its Stardard mode is expected to load build
		// index 3 and switch difficulty from the base class's Easy to Normal.
		Run("click Level2", "click Stardard");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(EDifficulty.Normal, GlobalConfig.CURRENT_DIFFICULTY);
	}

	[Fact]
	public void KeyboardAndRemoteNavigation()
	{
		Open();
		// Return twice steps forward from StartScreen through CarScreen to LevelScreen, and Escape
		// then JoystickButton0 step back twice.
		Run("key Return", "key Return");
		Assert.Equal(new[] { "LevelScreen" }, Screens(MenuScreens));
		Run("key Escape", "key JoystickButton0");
		Assert.Equal(new[] { "StartScreen" }, Screens(MenuScreens));
		// Escape and Return both close Settings and leave StartScreen showing; JoystickButton15
		// then works as a forward key.
		Run("click Settings", "key Escape");
		Assert.Equal(NMenu.NMenuState.Normal, NMenu.Instance.State);
		Run("click Settings", "key Return");
		Assert.Equal(NMenu.NMenuState.Normal, NMenu.Instance.State);
		Assert.Equal(new[] { "StartScreen" }, Screens(MenuScreens));
		Run("key JoystickButton15");
		Assert.Equal(new[] { "CarScreen" }, Screens(MenuScreens));
	}

	[Fact]
	public void BackToTheMenuSkipsTheTitle()
	{
		Open();
		Assert.True(Active("StartScreen"));
		// The first Open showed the title; loading menu again in the same session is expected to
		// open on CarScreen after one frame.
		EngineHost.LoadScene("menu");
		Run("frames 1");
		Assert.Equal(new[] { "CarScreen" }, Screens(MenuScreens));
	}

	[Fact]
	public void CarAndLoadoutChoice_KeptPerCarAndRestored()
	{
		// CAR_1=1 lets the arrows reach Car1; Car0 starts with FW0, first weapon stats of 10 and a
		// car stats bar 50 wide.
		Open(prefs: "CAR_1=1\n");
		Run("click Play", "click FW0", "frames 1");
		Assert.True(Active("FW0Selected"));
		Assert.Equal(10, Get<WeaponStatsInterface>("FirstWeaponStats").Value);
		Assert.Equal(50, Get<RectTransform>("CarStats").sizeDelta.x);
		// The second RightArrow finds no car after Car1, whose CarRight is then disabled; SW0 and
		// Armor are chosen for Car1 only.
		Run("key RightArrow", "key RightArrow", "click SW0", "click Armor", "frames 1");
		Assert.Equal("Car1", Car.name);
		Assert.False(Get<Button>("CarRight").interactable);
		Assert.Equal(100, Get<RectTransform>("CarStats").sizeDelta.x);
		Assert.Equal(30, Get<WeaponStatsInterface>("SecondWeaponStats").Value);
		Assert.True(Get<Image>("ArmorSelected").enabled);
		Assert.False(Active("FW0Selected"));
		// Going back to Car0 brings back its own loadout, FW0 without armor, so choices are kept
		// per car.
		Run("key LeftArrow", "key LeftArrow", "frames 1");
		Assert.Equal("Car0", Car.name);
		Assert.True(Active("FW0Selected"));
		Assert.False(Get<Image>("ArmorSelected").enabled);

		// After Restart rereads the prefs file, Car1 is still chosen with SW0 and armor and Car0
		// still has first weapon 0, so all of it was saved.
		Run("click CarRight");
		Restart();
		Assert.Equal("Car1", Car.name);
		Assert.Equal(0, Car.Setup.SecondWeapon);
		Assert.True(Car.Setup.HasArmor);
		Assert.Equal(0, GlobalConfig.GetFirstWeapon(0));
	}

	[Fact]
	public void BuyingWithScores()
	{
		// With 120 scores FW1 costs 100, so Buy is shown and BuyInactive hidden.
		Open(prefs: "TOTAL_SCORES=120\n");
		Run("click Play", "click FW1");
		Assert.Equal("100", Get<Text>("Cost").text);
		Assert.True(Active("Buy"));
		Assert.False(Active("BuyInactive"));
		// Return while the buy panel is open must not leave CarScreen.
		Run("key Return");
		Assert.True(Active("CarScreen"));
		// Buying leaves 120 - 100 = 20, selects FW1 with stats of 25 and shows CarNext.
		Run("click Buy", "frames 1");
		Assert.Equal(20, GlobalConfig.TOTAL_SCORES);
		Assert.True(Active("FW1Selected"));
		Assert.Equal(25, Get<WeaponStatsInterface>("FirstWeaponStats").Value);
		Assert.True(Active("CarNext"));

		// SW1 costs 150, more than the 20 left, so only BuyInactive shows; Cancel falls back to
		// SecondWeapon -1 and closes BuyPanel.
		Run("click SW1");
		Assert.Equal("150", Get<Text>("Cost").text);
		Assert.False(Active("Buy"));
		Assert.True(Active("BuyInactive"));
		Run("click Cancel");
		Assert.Equal(-1, Car.Setup.SecondWeapon);
		Assert.False(Active("BuyPanel"));

		// Restart shows that the unlock and the balance of 20 were both saved.
		Restart();
		Assert.True(GlobalConfig.FirstWeaponIsUnlocked(Car, 0, 1));
		Assert.Equal(20, GlobalConfig.TOTAL_SCORES);
	}

	[Fact]
	public void Scores_SpendingKeepsTheLifetimeTotalAndTheTotalShows()
	{
		Open();
		// The lifetime total grows only on rises: from a start of 0, 600 adds 600, the drop to 100
		// is spending and adds nothing, and 100 to 300 adds 200, giving 800.
		GlobalConfig.TOTAL_SCORES = 600;
		GlobalConfig.TOTAL_SCORES = 100;
		GlobalConfig.TOTAL_SCORES = 300;
		Assert.Equal(800, GlobalConfig.ALL_SCORES);
		Run("frames 1");
		// The Scores text shows the spendable 300 after a frame, not the lifetime 800, and the
		// first threshold's event is logged once.
		Assert.Equal("300", Get<Text>("Scores").text);
		Assert.Equal(1, Log.Split("scores_reached_level_0").Length - 1);
	}

	[Fact]
	public void LevelUnlocksAndProgress()
	{
		Load("level1");
		// OnWon sent to Game with CURRENT_LEVEL 0 records a Stardard win of level 0; after Restart
		// level 0 shows one of two modes passed, Level1 opens and Level2 stays locked.
		Run("frames 1", "send Game OnWon");
		Restart();
		Run("click Play", "click CarNext");
		Assert.Equal("1/2", Get<Text>("Level0Progress").text);
		Assert.True(Get<Button>("Level1").interactable);
		Assert.False(Get<Button>("Level2").interactable);
		Assert.Equal("12.5%", Get<Text>("Progress").text);
		// The Stardard win is expected to open level 0's Hard mode and mark only StardardPassed.
		Run("click Level0");
		Assert.True(Get<Button>("Hard").interactable);
		Assert.True(Active("StardardPassed"));
		Assert.False(Active("HardPassed"));
	}

	[Fact]
	public void DifficultyModifiers()
	{
		// Rows are indexed by the enum's numeric value, so its values must run 0, 1, 2; each row
		// holds the enemy HP, time and scores modifiers.
		var expected = new[] { (0.5f, 0.75f, 1.5f), (1f, 1f, 1f), (1.5f, 1.25f, 2f) };
		foreach (EDifficulty d in Enum.GetValues(typeof(EDifficulty)))
		{
			GlobalConfig.CURRENT_DIFFICULTY = d;
			Assert.Equal(expected[(int)d], (GlobalConfig.GetEnemyHPMod(), GlobalConfig.GetTimeMod(), GlobalConfig.GetScoresMod()));
		}
		// The loop leaves CURRENT_DIFFICULTY at the last value, whose time modifier is 1.25;
		// counting Open's 2 frames, the end screen must not show by frame 2242 but must by 2262.
		Open("level1");
		Run("frames 2240");
		Assert.False(Active("EndScreen"));
		Run("frames 20");
		Assert.True(Active("EndScreen"));
	}

	[Fact]
	public void TouchGestures()
	{
		Open("level1");
		var events = new System.Collections.Generic.List<string>();
		// Zones are quarters of the 1280 by 720 screen: x 1000 / 320 gives column 3, y 100 / 180
		// row 0 and y 300 / 180 row 1.
		Get<TouchInterface>("Player").OnEvent.AddListener(i => events.Add(i.Type + " " + i.SwipeDir + " " + i.CurHorizontalZone + i.CurVerticalZone));
		Run("touch 0 Began 1000 100", "touch 0 Moved 1000 300", "frames 40", "touch 0 Ended 1000 300");
		// The upward move is a ToTop swipe reported in zone 30, holding 40 frames gives Stay in
		// zone 31, and lifting gives Leaved there.
		Assert.Equal(new[] { "Swipe ToTop 30", "Stay ToTop 31", "Leaved ToTop 31" }, events);
	}

	[Fact]
	public void TouchDrivingControls()
	{
		// Set before Open so the player has a first weapon, whose heat the test raises later.
		GlobalConfig.CURRENT_SETUP.FirstWeapon = 0;
		Open("level1");
		var input = Get<ZonesInputInterface>("Player");
		// An upward swipe in column 3 drives forward at axis 0.25; a downward one brakes instead,
		// and the brake is expected to clear within 15 frames.
		Swipe(1000, 100, 1000, 300);
		Assert.True(input.Forward);
		Assert.Equal(0.25f, input.ForwardAxis);
		Swipe(1000, 300, 1000, 100);
		Assert.True(input.Brake && !input.Forward);
		Run("frames 15");
		Assert.False(input.Brake);
		// A rightward swipe at the left fires the first weapon until its heat reaches 1; a
		// leftward swipe on the right fires the second.
		Swipe(100, 300, 300, 300);
		Assert.True(input.Action1);
		CarManager.PlayerInstance.FirstWeapon.HeatWeapon.CurrentHeat = 1;
		Run("frames 1");
		Assert.False(input.Action1);
		Swipe(1000, 300, 800, 300);
		Assert.True(input.Action2);
		// Holding a second finger at x 100 for 60 frames steers left past -0.5; Pause is expected
		// to drop the held input and zero the steer.
		Run("touch 1 Began 100 300", "frames 60");
		Assert.True(input.Left);
		Assert.True(input.Steer < -0.5f);
		Run("click Pause");
		Assert.False(input.Left);
		Assert.Equal(0, input.Steer);
		// After Resume a hold at x 1200 steers right, and the respawn event clears it.
		Run("click Resume", "touch 1 Ended 100 300", "touch 2 Began 1200 300", "frames 40");
		Assert.True(input.Right);
		PlayerRespawner.Instance.OnRespawn.Invoke();
		Assert.False(input.Right);
	}

	[Fact]
	public void TurningTheCarModel()
	{
		Open();
		// Pressing Car0 and dragging half the screen width turns the model about y; after release,
		// a further mouse move and two frames must leave the rotation unchanged field by field.
		Run("click Play", "mouse 0 0", "press Car0", "mouse 640 0");
		var turned = Obj("Car0").transform.rotation;
		Assert.NotEqual(0, turned.y);
		Run("release", "mouse 1280 0", "frames 2");
		Assert.Equal(turned, Obj("Car0").transform.rotation);
	}

	[Fact]
	public void CollisionDamage_ArmoredPlayerRams()
	{
		// The player's armor adds 2: one hit at speed 10 takes 5 from the player and 10 from the
		// bot, twice the 5 an unarmored player deals.
		GlobalConfig.CURRENT_SETUP = new CarSetup { HasArmor = true, ArmorDamageAdd = 2 };
		Open("level1");
		Run("spawn SpawnPoint0");
		var damaged = 0;
		Get<Destroyable>("Bot(Clone)").OnGetDamage.AddListener(c => damaged++);
		Run("collide Player Bot(Clone) 10");
		Assert.Equal(95, Get<Destroyable>("Player").CurrentHP);
		Assert.Equal(20, Get<Destroyable>("Bot(Clone)").CurrentHP);
		// The bot's damage event fires once, and the single hit leaves two Sparks copies under
		// Particles.
		Assert.Equal(1, damaged);
		Assert.Equal(2, Children("Particles").Count(go => go.name == "Sparks(Clone)"));
	}

	[Fact]
	public void CarDestruction()
	{
		Open("level1");
		CarManager killed = null;
		GameMechanics.Instance.PlayerCarDestroyed += (car, killer) => killed = car;
		// Two speed-40 hits take the bot's 30 HP; it is deactivated rather than destroyed, an
		// explosion and corpse appear, and the player-destroyed event stays silent.
		Run("spawn SpawnPoint0", "collide Player Bot(Clone) 40", "collide Player Bot(Clone) 40");
		var bot = Obj("Bot(Clone)");
		Assert.False(bot.activeSelf);
		Assert.True(Active("Explosion(Clone)"));
		Assert.True(Active("Corpse(Clone)"));
		Assert.Null(killed);
		// Spawning again reuses the same bot GameObject and reactivates it; a second kill and
		// respawn bring it back at full HP.
		Run("spawn SpawnPoint1");
		Assert.Same(bot, Obj("Bot(Clone)"));
		Assert.True(bot.activeSelf);
		Run("collide Player Bot(Clone) 40", "collide Player Bot(Clone) 40", "spawn SpawnPoint1");
		var hp = bot.GetComponent<Destroyable>();
		Assert.Equal(hp.MaxHP, hp.CurrentHP);
		// Taking all 100 of the player's HP raises PlayerCarDestroyed with the player car and
		// hides Player.
		var player = CarManager.PlayerInstance;
		player.DestroyableObject.DecreaseHP(100);
		Assert.Same(player, killed);
		Assert.False(Active("Player"));
	}

	[Fact]
	public void BotSpawning()
	{
		Open("level1");
		var bots = BotManager.Instance;
		// Four spawn requests, two of them at the same point, are expected to leave two bots under
		// Bots.
		Run("spawn SpawnPoint0", "spawn SpawnPoint0", "spawn SpawnPoint1", "spawn SpawnPoint2");
		Assert.Equal(2, bots.CurrentBots);
		Assert.Equal(2, Children("Bots").Length);
		// A bot rams exactly when it has no first weapon, and its active first-weapon object is
		// the one at the chosen index, or none for -1.
		foreach (var car in CarManager.Instances.Where(c => c.gameObject.tag == "Bot"))
		{
			Assert.Equal(car.AIFollower.BotMode == AIMode.Ram, car.Setup.FirstWeapon == -1);
			Assert.Equal(car.Setup.FirstWeapon, car.FirstWeapon ? Array.IndexOf(car.FirstWeapons, car.FirstWeapon) : -1);
		}
		// Killing one bot with two hits lowers the count to 1.
		Run("collide Player Bot(Clone) 40", "collide Player Bot(Clone) 40");
		Assert.Equal(1, bots.CurrentBots);
	}

	[Fact]
	public void GameEnd_TimeOutWinsOnce()
	{
		// Level index 1 goes with scene level2; the timer is expected to end the game within 1400
		// frames as a Stardard win of level 1.
		GlobalConfig.CURRENT_LEVEL = 1;
		Open("level2");
		int ends = 0;
		GameEndHandler.Instance.GameEnd += won => ends++;
		Run("frames 1400");
		Assert.True(Active("EndScreen"));
		Assert.False(Active("GameScreen"));
		Assert.True(GlobalConfig.LevelIsWon(1, ELevelType.Stardard));
		// A later death leaves the count at 1, so the end is raised once, while ForceEnd still
		// raises it again.
		CarManager.PlayerInstance.DestroyableObject.DecreaseHP(100);
		Assert.Equal(1, ends);
		GameEndHandler.Instance.ForceEnd(true);
		Assert.Equal(2, ends);
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Open("level1");
		// Pause sets timeScale to 0 and Resume back to 1; JoystickButton0 and JoystickButton15 do
		// the same through NGameMenu's state.
		Run("click Pause");
		Assert.True(Active("PauseScreen"));
		Assert.Equal(0, Time.timeScale);
		Run("click Resume");
		Assert.True(Active("GameScreen"));
		Assert.Equal(1, Time.timeScale);
		Run("key JoystickButton0");
		Assert.Equal(NGameMenu.NGameMenuState.Pause, NGameMenu.Instance.State);
		Run("key JoystickButton15");
		Assert.Equal(NGameMenu.NGameMenuState.InGame, NGameMenu.Instance.State);
		var game = Obj("Game");
		// PauseRestart reloads the scene, giving a new Game object; both it and PauseMenu, pressed
		// while paused, must leave timeScale at 1.
		Run("click Pause", "click PauseRestart");
		Assert.NotSame(game, Obj("Game"));
		Assert.Equal(1, Time.timeScale);
		Run("frames 1", "click Pause", "click PauseMenu");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NewDay()
	{
		// With editor set, the reward timer reads hh:mm:ss, and AddDay is expected to reload the
		// menu, giving a new Menu object and one New Day log line.
		Load(editor: true);
		Run("frames 2");
		Assert.Matches(@"^Next reward: \d\d:\d\d:\d\d$", Get<Text>("RewardTimer").text);
		var menu = Obj("Menu");
		Run("send DateTracker AddDay", "frames 5");
		Assert.NotSame(menu, Obj("Menu"));
		Assert.Equal(1, Log.Split("New Day!").Length - 1);
	}

	[Fact]
	public void FreeVersionHidesItsObjects()
	{
		Open();
		Assert.True(Obj("FullVersionBadge").activeSelf);
		// Registering the scenes again as the free version hides FullVersionBadge on the next
		// Open.
		Scenes.Register(free: true);
		Open();
		Assert.False(Obj("FullVersionBadge").activeSelf);
	}

	[Fact]
	public void UIThatFollowsAState()
	{
		Open();
		// SettingsPanel's image is enabled only while Settings is open and ModeIcon's only while
		// it is closed; StartBackground follows StartScreen.
		Assert.False(Get<Image>("SettingsPanel").enabled);
		Assert.True(Get<Image>("ModeIcon").enabled);
		Assert.True(Active("StartBackground"));
		Run("click Settings");
		Assert.True(Get<Image>("SettingsPanel").enabled);
		Assert.False(Get<Image>("ModeIcon").enabled);
		Run("click Play");
		Assert.False(Active("StartBackground"));
		Run("click CarBack");
		Assert.True(Active("StartBackground"));
	}

	[Fact]
	public void CustomNotificationDate()
	{
		// Date is the given day at 18:00, and a day the month lacks throws
		// ArgumentOutOfRangeException.
		Assert.Equal(new DateTime(2026, 12, 24, 18, 0, 0), new CustomEvent { Year = 2026, Month = 12, Day = 24 }.Date);
		Assert.Throws<ArgumentOutOfRangeException>(() => new CustomEvent { Year = 2026, Month = 2, Day = 30 }.Date);
	}
}
