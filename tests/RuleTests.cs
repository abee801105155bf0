/*
 * Pins the rules that play rests on by setting fields and GlobalConfig statics directly and
 * asserting exact numbers, with the same fresh engine and prefs file as every GameTest. Each test
 * gathers the edge cases of one rule: shop prices and what Cancel falls back to, score thresholds,
 * level unlocks, zero-weight bot choice, collision damage, touch zone edges and which end of a
 * game counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that play rests on, related cases grouped.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void Shop_PricesByWeaponIndex_CancelFallsBackToWhatIsUnlocked_RepeatUnlocksAreFree()
	{
		// With 1000 scores every price is affordable, so only the shown cost and the Cancel
		// fallback are tested: SW0 costs 50, SW1 150.
		Open(prefs: "TOTAL_SCORES=1000\n");
		Run("click Play", "click SW0");
		Assert.Equal("50", Get<Text>("Cost").text);
		Run("click SW1");
		Assert.Equal("150", Get<Text>("Cost").text);
		// Cancel on a locked second weapon falls back to -1, none, but on a locked first weapon to
		// 0, which is open from the start.
		Run("click Cancel");
		Assert.Equal(-1, Car.Setup.SecondWeapon);
		Run("click FW1", "click Cancel");
		Assert.Equal(0, Car.Setup.FirstWeapon);
		// Without CAR_1 in prefs Car1 is locked: it shows cost 300, its Armor button is disabled,
		// and Cancel returns to Car0.
		Run("key RightArrow");
		Assert.Equal("300", Get<Text>("Cost").text);
		Assert.False(Get<Button>("Armor").interactable);
		Run("click Cancel");
		Assert.Equal("Car0", Car.name);
		// 1000 - 920 = 80 is charged only once, so unlocking the same armor again costs nothing.
		GlobalConfig.UnlockArmor(Car, 0);
		GlobalConfig.UnlockArmor(Car, 0);
		Assert.Equal(920, GlobalConfig.TOTAL_SCORES);
	}

	[Fact]
	public void AllScores_EachThresholdIsPassedStrictlyAndReportedOnce()
	{
		Open();
		// 500 passes no threshold; the jump to 2600 reports levels 0, 1 and 2 in order from one
		// set, and 2700 adds none, so each is logged once.
		GlobalConfig.ALL_SCORES = 500;
		Assert.DoesNotContain("scores_reached_level", Log);
		GlobalConfig.ALL_SCORES = 2600;
		GlobalConfig.ALL_SCORES = 2700;
		var reported = Log.Split('\n').Where(l => l.Contains("scores_reached_level")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "Analytics: custom scores_reached_level_0", "Analytics: custom scores_reached_level_1",
			"Analytics: custom scores_reached_level_2" }, reported);
	}

	[Fact]
	public void Levels_StandardAndHardUnlockAndWinRules()
	{
		Open();
		// From a fresh prefs file only level 0's Stardard mode is open.
		Assert.True(GlobalConfig.LevelIsUnlocked(0, ELevelType.Stardard));
		Assert.False(GlobalConfig.LevelIsUnlocked(0, ELevelType.Hard));
		Assert.False(GlobalConfig.LevelIsUnlocked(1, ELevelType.Stardard));
		Assert.False(GlobalConfig.LevelIsWon(0, ELevelType.Stardard));
		// A Hard win also counts as the Stardard win and opens level 1's Stardard but not its
		// Hard; level 0's progress is then 2.
		GlobalConfig.LevelWon(0, ELevelType.Hard);
		Assert.True(GlobalConfig.LevelIsWon(0, ELevelType.Hard));
		Assert.True(GlobalConfig.LevelIsWon(0, ELevelType.Stardard));
		Assert.True(GlobalConfig.LevelIsUnlocked(1, ELevelType.Stardard));
		Assert.False(GlobalConfig.LevelIsUnlocked(1, ELevelType.Hard));
		Assert.False(GlobalConfig.LevelIsWon(1, ELevelType.Stardard));
		Assert.Equal(2, GlobalConfig.GetLevelProgress(0));
	}

	[Fact]
	public void Bots_ZeroWeightPrefabIsNeverChosen()
	{
		Open("level1");
		var bots = BotManager.Instance;
		// An inactive decoy with Chance 0 fills three of the four slots; if it were ever picked, a
		// copy not named Bot(Clone) would appear under Bots.
		var decoy = new GameObject("Decoy");
		decoy.SetActive(false);
		var never = new PrefabWithChance { Prefab = decoy, Chance = 0 };
		bots.Prefabs = new[] { never, bots.Prefabs[0], never, never };
		bots.MaxBots = 20;
		// Awake is sent again after Prefabs and MaxBots change, and each spawn uses a new position
		// 100 units on; all ten are expected to succeed.
		Run("send Game Awake");
		var point = Obj("SpawnPoint0").transform;
		for (int i = 0; i < 10; i++)
		{
			point.position = new Vector3(100 * i + 100, 0, 100);
			Run("spawn SpawnPoint0");
		}
		Assert.Equal(10, bots.CurrentBots);
		Assert.All(Children("Bots"), go => Assert.Equal("Bot(Clone)", go.name));
	}

	[Fact]
	public void Collisions_SpeedIsClampedAndOnlyAnArmoredPlayerMultiplies()
	{
		Open("level1");
		Run("spawn SpawnPoint0");
		var player = Get<Destroyable>("Player");
		var bot = Get<Destroyable>("Bot(Clone)");
		// Speed 2 does nothing; with the player's MinDamage at 3, speed 3 costs the player 3 and
		// the bot 1; speed 100 costs each side 15 where speed 10 costs 5, so speed is clamped.
		Run("collide Player Bot(Clone) 2");
		Assert.Equal((100, 30), (player.CurrentHP, bot.CurrentHP));
		Get<CollisionDamager>("Player").MinDamage = 3;
		Run("collide Player Bot(Clone) 3");
		Assert.Equal((97, 29), (player.CurrentHP, bot.CurrentHP));
		Run("collide Player Bot(Clone) 100");
		Assert.Equal((82, 14), (player.CurrentHP, bot.CurrentHP));
		// Bot armor with add 3 multiplies nothing: speed 10 still costs each side 5, 82 to 77 and
		// 14 to 9.
		bot.Manager.Setup.HasArmor = true;
		bot.Manager.Setup.ArmorDamageAdd = 3;
		Run("collide Player Bot(Clone) 10");
		Assert.Equal((77, 9), (player.CurrentHP, bot.CurrentHP));
		// Hitting SpawnPoint0, which is not a car, costs nothing, and GodMode keeps the player at
		// 77 while the bot still loses 5.
		Run("collide Player SpawnPoint0 10");
		Assert.Equal(77, player.CurrentHP);
		player.GodMode = true;
		Run("collide Player Bot(Clone) 10");
		Assert.Equal((77, 4), (player.CurrentHP, bot.CurrentHP));
	}

	[Fact]
	public void Touch_ZonesAtTheScreenEdges()
	{
		Load("level1");
		// At 1283 by 722 the expected zones fit quarters of 320 and 180 whole pixels: 319,179 is
		// still 0,0, 320,180 is 1,1, and the far corner, 1282 / 320 = 4, is held at 3.
		EngineHost.Setup(1283, 722, RuntimePlatform.LinuxPlayer, false, false, Prefs);
		Run("frames 1");
		var zones = new List<(int, int)>();
		Get<TouchInterface>("Player").OnEvent.AddListener(i => zones.Add((i.CurHorizontalZone, i.CurVerticalZone)));
		foreach (var p in new[] { "0 0", "319 179", "320 180", "1282 721" })
			Run("touch 0 Began " + p, "touch 0 Ended " + p);
		Assert.Equal(new[] { (0, 0), (0, 0), (1, 1), (3, 3) }, zones);
	}

	[Fact]
	public void GameEnd_DeathFirstIsALossAndTheTimeOutIsIgnored()
	{
		// Dying first is reported once as a loss; the 1400 frames that follow raise no second end
		// and record no win, while EndScreen stays.
		Open("level1");
		var ends = new List<bool>();
		GameEndHandler.Instance.GameEnd += ends.Add;
		CarManager.PlayerInstance.DestroyableObject.DecreaseHP(100);
		Run("frames 1400");
		Assert.Equal(new[] { false }, ends);
		Assert.True(Active("EndScreen"));
		Assert.False(GlobalConfig.LevelIsWon(0, ELevelType.Stardard));
	}
}
