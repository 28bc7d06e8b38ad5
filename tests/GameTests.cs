/*
 * Drives the whole game through Program.Boot and Program.Run, the same commands the host reads,
 * then checks the scene's objects, the saved PlayerPrefs and the scripts' static fields. Before
 * each test the constructor resets everything a run leaves behind: the objects, the prefs file and
 * the game's public static fields. Tests that need a later run's state save prefs before booting.
 * Helpers move targets into the gun's line of fire and count the live bullet clones.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static fields, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a first run would, with nothing saved, and plays through the scenes and commands of example/.
/// </summary>
public class GameTests {
	/// <summary>
	/// Quit destroys every object left by the previous test and clears any pending level load.
	/// </summary>
	public GameTests() {
		Application.Quit();
		PlayerPrefs.DeleteAll();
		// Each public static field of every class in the game's assembly gets a fresh instance of
		// its own type, which is 0 or false for numbers and bools, so no count or level number
		// carries over from the previous test.
		foreach (var field in typeof(playerTank).Assembly.GetTypes().Where(t => t.IsClass).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public)))
			field.SetValue(null, Activator.CreateInstance(field.FieldType));
	}

	/// <summary>
	/// Runs each line in order and joins what they print, so several commands can be checked as one
	/// string.
	/// </summary>
	static string Run(params string[] lines) => string.Concat(lines.Select(Program.Run));
	static GameObject Find(string name) => GameObject.scene.Find(g => g.name == name);
	static int Saved(string key) => PlayerPrefs.GetInt(key);
	static void Save(string key, int value) => PlayerPrefs.SetInt(key, value);
	static playerTank Player => Find("playerTankDown").GetComponent<playerTank>();

	/// <summary>Puts the thing in the line of fire, ahead of the player's gun.</summary>
	static GameObject Ahead(string name, float distance = 20) {
		// Places the object at x 0 and the turret's height of 5.5, distance units along z.
		var target = Find(name);
		target.transform.position = new Vector3(0, 5.5f, distance);
		return target;
	}

	/// <summary>
	/// Counts player bullets still in the scene by their clone name, so a bullet that has hit
	/// something or been stopped no longer counts.
	/// </summary>
	static int Shots => GameObject.scene.Count(g => g.name == "bullet(Clone)");

	/// <summary>
	/// 0.1 s is three frames, enough for the store scene to be built after the click.
	/// </summary>
	static void ToStore() {
		Program.Boot();
		Run("click buttonStartScreenPlay", "wait 0.1");
	}

	static void ToGame() {
		ToStore();
		// 0.2 s covers the pass through menuToGame into the game scene.
		Run("click buttonPlay", "wait 0.2");
	}

	[Fact]
	public void Boot_opens_the_level_screen_on_level_1_titled_select_level() {
		Program.Boot();
		var shown = Run("show");
		Assert.StartsWith("scene: levelScreen\n", shown);
		Assert.Contains("levelScreenTitle: select level\n", shown);
		Assert.Contains("levelNumDisplay: 1\n", shown);
		// Even a first run stores level 1 as the highest unlocked level.
		Assert.Equal(1, Saved("biggestLevel"));
	}

	[Fact]
	public void Level_select_picks_from_1_to_the_highest_unlocked() {
		Save("biggestLevel", 3);
		Save("bestscore", 12);
		Program.Boot();
		var shown = Run("show");
		Assert.Contains("levelNumDisplay: 3\n", shown);
		Assert.Contains("bestScoreDisplay: best score:12\n", shown);
		Assert.DoesNotContain("newRecordDisplay", shown);
		Run("click buttonLevelRight");
		// With level 3 the highest unlocked, one click right stays at 3, and three clicks left
		// stop at 1.
		Assert.Equal(3, UILevelScreen.levelNum);
		Run("click buttonLevelLeft", "click buttonLevelLeft", "click buttonLevelLeft");
		Assert.Equal(1, UILevelScreen.levelNum);
		Assert.Contains("levelNumDisplay: 1\n", Run("show"));
	}

	[Fact]
	public void Play_goes_to_the_store_and_the_music_lives_on() {
		Program.Boot();
		var music = GameObject.FindWithTag("music");
		Run("click buttonStartScreenPlay", "wait 0.1");
		Assert.Equal("storeScreen", Application.loadedLevelName);
		Assert.Same(music, GameObject.FindWithTag("music"));
	}

	[Fact]
	public void Store_shows_the_turning_aircraft_then_the_upgrades_with_their_stars() {
		Save("buyedhp", 2);
		ToStore();
		var turn = Find("item1Apache").transform.eulerAngles.y;
		Run("wait 1");
		// One second is 30 frames, and a turn of about 30 degrees in that time passes.
		Assert.InRange(Find("item1Apache").transform.eulerAngles.y - turn, 29, 31);
		Assert.True(Find("buttonBuy").active);
		Assert.False(Find("buttonBuySpeed").active);
		Run("click buttonItemRight", "click buttonItemRight");
		Assert.Equal(2, UIStoreScreen.itemNum);
		Assert.False(Find("item1Apache").active);
		Assert.False(Find("buttonBuy").active);
		Assert.True(Find("buttonBuySpeed").active);
		// With buyedhp at 2, two hp stars are filled and the third shows only its outline; speed
		// has no filled stars.
		Assert.True(Find("starHp2").active && Find("starHpOutline3").active && Find("starSpeedOutline1").active);
		Assert.False(Find("starHp3").active || Find("starSpeed1").active);
		Run("click buttonItemLeft", "click buttonItemLeft");
		Assert.Equal(1, UIStoreScreen.itemNum);
		Assert.True(Find("item1Apache").active);
		Assert.False(Find("starHp1").active);
	}

	[Fact]
	public void Store_buys_the_aircraft_once_and_an_upgrade_level_a_click_while_coins_last() {
		Save("totalCoins", 1000);
		ToStore();
		// The second click charges nothing: 1000 - 400 = 600 means one purchase.
		Run("click buttonBuy", "click buttonBuy");
		Assert.Equal(1, Saved("buyedapache"));
		Assert.Equal(600, Saved("totalCoins"));
		Run("click buttonItemRight", "click buttonBuySpeed");
		Assert.Equal(1, Saved("buyedspeed"));
		Run("click buttonBuyHp", "click buttonBuyLaser", "click buttonBuyBullet");
		// The three upgrades bought spend the remaining 600 coins, so the bullet click finds none
		// left and buyedbullet stays 0.
		Assert.Equal((1, 1, 0, 0), (Saved("buyedhp"), Saved("buyedlaser"), Saved("buyedbullet"), Saved("totalCoins")));
		// The 0.3 s wait lets the coin text catch up before show reads it.
		Assert.Contains("totalCoins: total coins : 0\n", Run("wait 0.3", "show"));
	}

	[Fact]
	public void Store_buys_nothing_past_level_4_or_with_too_few_coins() {
		Save("totalCoins", 399);
		Save("buyedspeed", 4);
		ToStore();
		Run("click buttonBuy", "click buttonItemRight", "click buttonBuySpeed");
		// 399 is one short of the 400 the aircraft cost above, and speed is already at level 4, so
		// nothing changes.
		Assert.Equal((0, 4, 399), (Saved("buyedapache"), Saved("buyedspeed"), Saved("totalCoins")));
		Assert.True(Find("starSpeed4").active);
	}

	[Fact]
	public void Store_play_ends_the_music_and_passes_through_menuToGame_to_the_game() {
		ToStore();
		Run("click buttonPlay");
		Assert.Equal("menuToGame", Application.loadedLevelName);
		Assert.Null(GameObject.FindWithTag("music"));
		Run("wait 0.1");
		Assert.Equal("GTATANK", Application.loadedLevelName);
	}

	[Fact]
	public void Game_start_applies_the_purchases_and_shows_the_texts() {
		Save("buyedapache", 1);
		Save("buyedspeed", 2);
		Save("buyedhp", 1);
		Save("buyedlaser", 4);
		Save("buyedbullet", 3);
		ToGame();
		Assert.Equal((10, 4), (Player.translateSpeed, Player.fireCishuLimit));
		Assert.True(Find("nativeApacheModel").active);
		Assert.False(Find("nativeHelicopterModel").active);
		var shown = Run("show");
		foreach (var text in new[] { "hpDisplay: hp:150", "scoreDisplay: score:0", "laserDisplay: laser:12", "enemyLeftDisplay: 3 enemies left" })
			Assert.Contains(text + "\n", shown);
	}

	[Fact]
	public void Enemies_roam_aim_their_turrets_and_fire_two_shot_bursts_that_take_3_hp() {
		ToGame();
		// Three enemies with two shots each give six enemy bullet clones.
		Assert.Equal(6, GameObject.scene.Count(g => g.name == "enemyBullet(Clone)"));
		var hulls = GameObject.scene.Where(g => g.tag == "enemy").Select(g => g.transform).ToArray();
		var starts = hulls.Select(h => h.position).ToArray();
		Run("wait 4");
		var aim = Quaternion.LookRotation(Find("playerTankDown").transform.position - hulls[0].position).eulerAngles.y;
		var turret = Find("enemyTankUp1").transform;
		// Wraps the difference into -180..180: a turret at 359 against an aim of 1 gives (358 +
		// 540) % 360 - 180 = -2.
		Assert.InRange((turret.eulerAngles.y - aim + 540) % 360 - 180, -1, 1);
		Assert.InRange(turret.up.y, 0.9999f, 1.0001f);
		// Hp starts from 100 here. The range 82..97 allows one to six hits, and hp % 3 == 1 holds
		// because 100 - 3n leaves 1 when every hit took exactly 3.
		Assert.InRange(Player.playerTankHp, 82, 97);
		Assert.Equal(1, Player.playerTankHp % 3);
		Assert.Contains(hulls, h => (h.position - starts[Array.IndexOf(hulls, h)]).sqrMagnitude > 0);
		var turning = hulls[0].GetComponent<enemyTank>();
		(turning.tankState, turning.canChangeState, turning.startChangeTime, turning.rateTime) = (3, false, Time.time, 10);
		var yaw = hulls[0].eulerAngles.y;
		Run("wait 0.01");
		// 0.01 s runs one frame, so the bounds are 25 to 45 degrees a second scaled to one frame
		// of 1/30 s.
		Assert.InRange(Math.Abs((hulls[0].eulerAngles.y - yaw + 540) % 360 - 180), 25 / 30f, 45 / 30f);
	}

	[Fact]
	public void An_enemy_hit_that_takes_hp_below_1_loses_back_to_the_level_screen() {
		ToGame();
		// One 3-hp hit then takes hp to -1.
		Player.playerTankHp = 2;
		Run("wait 3");
		Assert.Contains("levelScreenTitle: you lose!\n", Run("show"));
	}

	[Fact]
	public void Dragging_flies_tilts_and_turns_the_view_with_the_shadow_and_gun_following() {
		ToGame();
		var body = Find("playerTankDown").transform;
		// A 100-pixel upward drag held for 1 s moves the body about one unit along z and tilts the
		// model.
		Run("touch leftScreen Began", "touch leftScreen Moved 0 100 1");
		Assert.InRange(body.position.z, 5.5f, 6.5f);
		Assert.InRange(Find("apacheModel").transform.localEulerAngles.x, 5, 20);
		Assert.Equal((body.position.x, body.position.z), (Find("shadow").transform.position.x, Find("shadow").transform.position.z));
		Run("touch rightScreen Began", "touch rightScreen Moved 100 0 1");
		Assert.InRange(Find("tankUp").transform.eulerAngles.y, 20, 30);
		var gun = Find("gun").transform;
		// The gun must point within 0.01 of the unit direction towards fireTarget.
		Assert.InRange((gun.forward - (Find("fireTarget").transform.position - gun.position).normalized).magnitude, 0, 0.01f);
	}

	[Fact]
	public void Climbing_speeds_up_after_half_a_second_and_stops_at_the_ceiling_and_descending_at_the_floor() {
		ToGame();
		var body = Find("playerTankDown").transform;
		Run("touch buttonClimb Began", "touch buttonClimb Stationary 0 0 1");
		// After 1 s of holding, the climb from 5 reaches 16..18; the next 3 s end at the ceiling.
		Assert.InRange(body.position.y, 16, 18);
		Run("touch buttonClimb Stationary 0 0 3");
		Assert.Equal(56.04788f, body.position.y);
		Run("touch buttonClimb Ended", "touch buttonDescend Began", "touch buttonDescend Stationary 0 0 5");
		// Five seconds of descending end at the floor, 0.36.
		Assert.Equal(0.36f, body.position.y);
	}

	[Fact]
	public void A_tap_on_the_right_screen_fires_the_upgraded_burst_and_destroys_an_enemy_ahead() {
		Save("buyedbullet", 2);
		ToGame();
		// A tap on the right half arrives as Ended, and with buyedbullet 2 the burst is three
		// bullets.
		Run("touch rightScreen Ended", "wait 0.3");
		Assert.Equal(3, Shots);
		Ahead("enemyTank1", 40);
		Run("wait 1");
		Assert.Null(Find("enemyTank1"));
		Assert.Null(Find("enemyTankUp1"));
		// A destroyed enemy adds one coin and one point.
		Assert.Equal(1, Saved("totalCoins"));
		var shown = Run("show");
		Assert.Contains("scoreDisplay: score:1\n", shown);
		Assert.Contains("enemyLeftDisplay: 2 enemies left\n", shown);
	}

	[Fact]
	public void One_hit_leaves_an_enemy_and_a_second_destroys_it() {
		ToGame();
		var enemy = Ahead("enemyTank1");
		Run("touch rightScreen Ended", "wait 0.5");
		// Enemies start with 2 hp, so one bullet leaves 1 and nothing is awarded.
		Assert.Equal(1, enemy.GetComponent<enemyTank>().enemyTankHp);
		Assert.NotNull(Find("enemyTank1"));
		Assert.Equal((0, 0), (Saved("totalCoins"), scoreDisplayScript.score));
		Ahead("enemyTank1");
		Run("touch rightScreen Ended", "wait 0.5");
		Assert.Null(Find("enemyTank1"));
		Assert.Equal((1, 1), (Saved("totalCoins"), scoreDisplayScript.score));
	}

	[Fact]
	public void An_untagged_thing_stops_a_bullet() {
		ToGame();
		var enemy = Ahead("enemyTank1");
		// The untagged wall at z 10 stands between the gun and the enemy at z 20 and takes the
		// bullet.
		new GameObject("wall").AddComponent<Collider>().transform.position = new Vector3(0, 5.5f, 10);
		Run("touch rightScreen Ended", "wait 0.5");
		Assert.Equal(0, Shots);
		Assert.Equal(2, enemy.GetComponent<enemyTank>().enemyTankHp);
	}

	[Fact]
	public void A_hit_pickup_gives_10_hp_and_shows_the_floating_text() {
		ToGame();
		Ahead("car");
		Run("touch rightScreen Ended", "wait 0.35");
		Assert.Null(Find("car"));
		// The car's child is destroyed along with it.
		Assert.Null(Find("carBody"));
		Assert.Equal(110, Player.playerTankHp);
		Assert.Contains("hpPlus: +10 hp\n", Run("show"));
		// After 1 s the floating text is gone again.
		Assert.DoesNotContain("hpPlus", Run("wait 1", "show"));
	}

	[Fact]
	public void The_laser_sweeps_for_half_a_second_and_takes_a_charge_while_any_are_left() {
		ToGame();
		Run("touch buttonLaser Began");
		Assert.True(Find("laserLine1").active && Find("laserLine2").active);
		Run("wait 0.6");
		Assert.False(Find("laserLine1").active);
		// The sweep leaves the two centres at -20 and +20 degrees, read back as 340 and 20, and
		// the charges drop from 3 to 2.
		Assert.Equal((340f, 20f), (Find("laserCenter1").transform.localEulerAngles.y, Find("laserCenter2").transform.localEulerAngles.y));
		Assert.Contains("laserDisplay: laser:2\n", Run("show"));
		Save("laser", 0);
		// With no charges saved, the button shows no beams and the count stays 0.
		Run("touch buttonLaser Began");
		Assert.False(Find("laserLine1").active);
		Run("wait 0.6");
		Assert.Equal(0, Saved("laser"));
	}

	[Fact]
	public void Rush_dashes_forward_with_steering_blocked_and_the_button_back_after_5_s() {
		ToGame();
		var body = Find("playerTankDown").transform;
		Run("touch buttonRush Began", "touch leftScreen Moved 100 0 1");
		Assert.False(Find("buttonRush").active);
		Assert.InRange(body.position.z, 40, 42);
		// The drag right during the rush leaves x at 0.
		Assert.Equal(0, body.position.x);
		Run("wait 0.3");
		Assert.InRange(body.position.z, 47, 49);
		Assert.True(Find("leftScreen").active);
		Run("wait 3.6");
		// The Began frame plus 1 s, 0.3 s and 3.6 s comes to 148 frames, just under 5 s, so the
		// button is still hidden; 0.2 s more brings it back.
		Assert.False(Find("buttonRush").active);
		Run("wait 0.2");
		Assert.True(Find("buttonRush").active);
	}

	[Fact]
	public void Destroying_the_last_enemy_wins_unlocks_the_next_level_and_shows_the_new_record() {
		Save("buyedbullet", 1);
		ToGame();
		Run("key space");
		Ahead("enemyTank1");
		Run("touch rightScreen Ended", "wait 1.5");
		var shown = Run("show");
		foreach (var text in new[] { "scene: levelScreen", "levelScreenTitle: you win!", "levelNumDisplay: 2", "bestScoreDisplay: best score:3", "newRecordDisplay: new record" })
			Assert.Contains(text + "\n", shown);
		// Level 2 is unlocked, and the one kill paid one coin.
		Assert.Equal((2, 1), (Saved("biggestLevel"), Saved("totalCoins")));
	}

	[Fact]
	public void Winning_a_lower_level_unlocks_nothing_and_a_score_short_of_the_best_shows_no_record() {
		Save("biggestLevel", 2);
		Save("bestscore", 5);
		Save("buyedbullet", 1);
		Program.Boot();
		// Drops to level 1 before playing, then walks through the store and the loading scene to
		// the game.
		Run("click buttonLevelLeft", "click buttonStartScreenPlay", "wait 0.1", "click buttonPlay", "wait 0.2", "key space");
		Ahead("enemyTank1");
		Run("touch rightScreen Ended", "wait 1.5");
		var shown = Run("show");
		Assert.Contains("levelScreenTitle: you win!\n", shown);
		Assert.DoesNotContain("newRecordDisplay", shown);
		// A win on level 1 leaves biggestLevel at 2, and the best score of 5 is kept.
		Assert.Equal((2, 5), (Saved("biggestLevel"), Saved("bestscore")));
	}
}
