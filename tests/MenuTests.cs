/*
 * Tests the menu scenes reached from the title: upgrades, shields and skins, the options and how
 * they are saved, the lifetime stats and their reset, the friends page, the currency bar, share,
 * and small scripts. The small scripts are a sprite-sheet animation, a delayed destroy, the
 * loading spinner and analytics screen names. Each test starts Play.Saved with the circuits or
 * stats it needs and opens a scene with a tap on the title. A wait of 1.2 s lets the scene load.
 * Then the test checks shown objects, the static game data and the prefs file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu scenes: upgrades, skins, options, stats, the friends page, the currency bar, share and small parts.</summary>
public class MenuTests
{
	/// <summary>
	/// Reports whether child i of a panel's on or off row is active; the upgrade tests read the
	/// level marks through it. For example, with nothing bought, child 0 of off is active and child
	/// 0 of on is not.
	/// </summary>
	static bool Point(string panel, string row, int i)
	{
		return GameObject.Find(panel).transform.Find(row).GetChild(i).gameObject.activeSelf;
	}

	[Fact]
	public void J23_Upgrades_ALevelUpTakesItsPriceAndThePanelShowsTheNewLevel()
	{
		using(Play play = Play.Saved("CircuitAmount=3000"))
		{
			// A shield-duration level costs 500: from 3000 circuits the level goes from 1 to 2 and
			// 2500 remain. The first on mark lights, the second stays dark, and the next level's
			// button replaces the one tapped.
			play.Do("wait 1", "tap upgrade_screen", "wait 1.2");
			Assert.Equal("upgrade", Application.loadedLevelName);
			Assert.False(Point("upgrade_shield_duration", "on", 0));
			Assert.True(Point("upgrade_shield_duration", "off", 0));
			Assert.True(Play.Shown("level_up_shield_duration_1"));
			play.Do("tap level_up_shield_duration_1");
			Assert.Equal(2, PersistantGameData.ShieldDuration);
			Assert.Equal(2500, PersistantGameData.CircuitAmountOwned);
			Assert.True(Point("upgrade_shield_duration", "on", 0));
			Assert.False(Point("upgrade_shield_duration", "on", 1));
			Assert.True(Play.Shown("level_up_shield_duration_2"));
			Assert.False(Play.Shown("level_up_shield_duration_1"));
			Assert.Equal("2500", Play.Find<UILabel>("circuits_owned").text);
			// The tap on the currency bar must leave the level and the owned label as they were.
			play.Do("tap currency_bar", "wait 0.1");
			Assert.Equal(2, PersistantGameData.ShieldDuration);
			Assert.Equal("2500", Play.Find<UILabel>("circuits_owned").text);
		}
	}

	[Fact]
	public void J23_Upgrades_WithoutEnoughCircuitsNothingAndTheShieldCountStopsAt99()
	{
		using(Play play = Play.Saved("CircuitAmount=400", "ShieldAmount=98"))
		{
			// 400 circuits are too few for the magnet's first level, so neither the level nor the
			// circuits change.
			play.Do("wait 1", "tap upgrade_screen", "wait 1.2", "tap level_up_magnet_1");
			Assert.Equal(1, PersistantGameData.MagnetDuration);
			Assert.Equal(400, PersistantGameData.CircuitAmountOwned);
			// A shield costs 250 (400 to 150) and takes the count from 98 to 99, the cap, where
			// the buy button gives way to shields_maxed.
			play.Do("tap buy_shield");
			Assert.Equal(99, PersistantGameData.ShieldAmount);
			Assert.Equal(150, PersistantGameData.CircuitAmountOwned);
			Assert.Equal("99", Play.Find<UILabel>("shield_count").text);
			Assert.False(Play.Shown("buy_shield"));
			Assert.True(Play.Shown("shields_maxed"));
		}
		// A saved count above the cap, 100, shows the maxed label from the start.
		using(Play play = Play.Saved("ShieldAmount=100"))
		{
			play.Do("wait 1", "tap upgrade_screen", "wait 1.2");
			Assert.False(Play.Shown("buy_shield"));
			Assert.True(Play.Shown("shields_maxed"));
		}
	}

	[Fact]
	public void J24_Skins_BuyEquipsEquipSwitchesUnequipFallsBackAndThePlayerWearsIt()
	{
		using(Play play = Play.Saved("CircuitAmount=2500"))
		{
			// The first skin costs 2000 (2500 to 500). Buying it equips it, unequips skin 0 and
			// saves skin1=2, the same saved value Saved gives skin 0 as equipped.
			play.Do("wait 1", "tap upgrade_screen", "wait 1.2", "tap buy_skin_1");
			Assert.Equal(500, PersistantGameData.CircuitAmountOwned);
			Assert.Equal(SkinStatus.equip, PersistantGameData.Skins[1]);
			Assert.Equal(SkinStatus.unequip, PersistantGameData.Skins[0]);
			Assert.True(Play.Shown("tick_1"));
			Assert.Contains("skin1=2", File.ReadAllText(play.Prefs));
			play.Do("tap equip_skin_0");
			Assert.Equal(SkinStatus.equip, PersistantGameData.Skins[0]);
			Assert.Equal(SkinStatus.unequip, PersistantGameData.Skins[1]);
			// Tapping the equipped skin unequips it, and equipping falls back to skin 0.
			play.Do("tap equip_skin_1", "tap equipped_skin_1");
			Assert.Equal(SkinStatus.equip, PersistantGameData.Skins[0]);
			// Back in the track scene, the player's body and right eye both use the skin_1
			// texture.
			play.Do("tap equip_skin_1", "tap back_button", "wait 0.1");
			Assert.Equal("skin_1", Play.Find<SkinnedMeshRenderer>("body").material.mainTexture.name);
			Assert.Equal("skin_1", Play.Find<MeshRenderer>("eye_R_2").material.mainTexture.name);
		}
	}

	[Fact]
	public void J24_Skins_ASkinCostsMoreThanIsOwnedStaysUnbought()
	{
		using(Play play = Play.Saved("CircuitAmount=1999"))
		{
			// 1999 circuits are too few for the second skin: it stays notbought, skin 0 stays
			// equipped and nothing is spent.
			play.Do("wait 1", "tap upgrade_screen", "wait 1.2", "tap buy_skin_2");
			Assert.Equal(SkinStatus.notbought, PersistantGameData.Skins[2]);
			Assert.Equal(SkinStatus.equip, PersistantGameData.Skins[0]);
			Assert.Equal(1999, PersistantGameData.CircuitAmountOwned);
		}
	}

	[Fact]
	public void J25_Options_ToggleTheSettingsStepTheSensitivityWithinOneToFiveAndBackSaves()
	{
		using(Play play = Play.Saved())
		{
			// Each toggle is named by its current state. Tapping music_on turns music off and
			// shows music_off, and tapping tutorial_off turns the tutorial on.
			play.Do("wait 1", "tap option_screen", "wait 1.2", "tap music_on", "tap sfx_on", "tap tutorial_off");
			Assert.True(Play.Shown("music_off"));
			Assert.False(PersistantGameData.MusicStatus);
			Assert.False(PersistantGameData.SFXStatus);
			Assert.True(PersistantGameData.TutorialStatus);

			// Sensitivity starts at 1 here, so the down button shows in its stopped form and
			// tapping it keeps 1. Four taps up reach 5, where the up button also turns into its
			// stopped form and keeps 5.
			Assert.False(Play.Shown("sensitivity_up_stopped"));
			play.Do("tap sensitivity_down_stopped");
			Assert.Equal("1", Play.Find<UILabel>("sensitivity").text);
			for(int i = 0; i < 4; i++) play.Do("tap sensitivity_up");
			Assert.Equal("5", Play.Find<UILabel>("sensitivity").text);
			Assert.False(Play.Shown("sensitivity_up"));
			play.Do("tap sensitivity_up_stopped");
			Assert.Equal(5, PersistantGameData.Sensitivity);

			// Going back loads the track scene and writes the settings, with sensitivity saved
			// under the key secretive.
			play.Do("tap back_button", "wait 0.1");
			Assert.Equal("circuit_chaser", Application.loadedLevelName);
			string saved = File.ReadAllText(play.Prefs);
			foreach(string key in new[] { "MusicStatus=0", "SFXStatus=0", "TutorialStatus=1", "secretive=5" }) Assert.Contains(key, saved);
		}
	}

	[Fact]
	public void J26_Stats_ShowTheLifetimeStatsAndResetAsksFirst()
	{
		using(Play play = Play.Saved("DistanceTravelled=5000", "BestDistance=900", "EnemiesKilled=40", "MostEnemiesKilled=12", "MostCircuit=77", "NumberOfPlays=9"))
		{
			play.Do("wait 1", "tap stats_screen", "wait 1.2");
			string[] labels = { "distance_travelled", "best_distance", "enemies_killed", "most_enemies_killed", "most_circuits", "plays" };
			string[] values = { "5000", "900", "40", "12", "77", "9" };
			// Each of the six labels shows its stat's value as given to Saved, in the same order.
			for(int i = 0; i < 6; i++) Assert.Equal(values[i], Play.Find<UILabel>(labels[i]).text);

			// Reset asks first. While the question is up the back button is hidden, and no closes
			// it without changing any stat.
			play.Do("tap reset_button");
			Assert.True(Play.Shown("reset_question"));
			Assert.False(Play.Shown("back_button"));
			play.Do("tap reset_no");
			Assert.False(Play.Shown("reset_question"));
			Assert.True(Play.Shown("back_button"));
			Assert.Equal("5000", Play.Find<UILabel>("distance_travelled").text);

			// Yes zeroes all six labels and deletes the FirstLaunch key, and the reset button is
			// shown again.
			play.Do("tap reset_button", "tap reset_yes");
			for(int i = 0; i < 6; i++) Assert.Equal("0", Play.Find<UILabel>(labels[i]).text);
			Assert.False(PlayerPrefs.HasKey("FirstLaunch"));
			Assert.True(Play.Shown("reset_button"));
		}
	}

	[Fact]
	public void J27_FriendsPage_SignInGrants250OncePostsTheBestAndShowsTheRanks()
	{
		using(Play play = Play.Saved("BestScoreLocal=1234", "CircuitAmount=10"))
		{
			// Sign-in grants 250 circuits (10 to 260) and saves them at once. The page then shows
			// the user's name, best score and a one-row ranking, which are checked in the screen
			// text.
			play.Do("wait 1", "tap friend_plate", "wait 1.2");
			Assert.True(Play.Shown("before_login"));
			Assert.False(Play.Shown("after_login"));
			play.Do("tap login_button");
			Assert.True(Play.Shown("after_login"));
			string screen = play.Look;
			foreach(string line in new[] { "username: Welcome Sam", "my_score: Score 1234", "rank: Rank 1", "name: Sam", "score: Score 1234" }) Assert.Contains(line, screen);
			Assert.Equal(260, PersistantGameData.CircuitAmountOwned);
			Assert.Contains("CircuitAmount=260", File.ReadAllText(play.Prefs));

			// The picture is applied once, and a late answer of the SDK's init lays the rows out afresh.
			play.Do("wait 0.1");
			UITexture pic = Play.Find<UITexture>("pic");
			Material shown = pic.material;
			play.Do("wait 0.1");
			// The material is unchanged after another frame, so the picture is not applied again.
			// A late SetInit must still leave exactly one row.
			Assert.Same(shown, pic.material);
			friend_page.Reference.SetInit();
			play.Do("wait 0.1");
			Assert.Single(Engine.Objects, o => o.name == "friend_row(Clone)");

			// On a later visit the page is still signed in, and the 250 circuits are not granted
			// again.
			play.Do("tap back_button", "wait 1", "tap friend_plate", "wait 1.2");
			Assert.True(Play.Shown("after_login"));
			Assert.False(Play.Shown("circuit_sign"));
			Assert.Equal(260, PersistantGameData.CircuitAmountOwned);
		}
	}

	[Fact]
	public void J27_FriendsPage_WithoutANetworkOnlyTheOfflinePanelShowsUntilItComesBack()
	{
		using(Play play = Play.Saved())
		{
			// With reachability cut before the page opens, only the offline panel shows. One frame
			// after the network returns, the sign-in panel replaces it.
			Application.internetReachability = NetworkReachability.NotReachable;
			play.Do("wait 1", "tap friend_plate", "wait 1.2");
			Assert.True(Play.Shown("offline"));
			Assert.False(Play.Shown("before_login"));
			Assert.False(Play.Shown("after_login"));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			play.Do("wait 0.1");
			Assert.False(Play.Shown("offline"));
			Assert.True(Play.Shown("before_login"));
		}
	}

	[Fact]
	public void J28_CurrencyBar_ShowsWhatIsOwnedAndOpensTheCircuitShop()
	{
		using(Play play = Play.Saved("CircuitAmount=321", "SaveMeAmount=4"))
		{
			play.Do("wait 0.1");
			// The bar shows both saved amounts on the title, and tapping it loads the circuit shop
			// scene.
			Assert.Equal("4", Play.Find<UILabel>("save_mes_owned").text);
			Assert.Equal("321", Play.Find<UILabel>("circuits_owned").text);
			play.Do("tap currency_bar");
			Assert.Equal("buy_circuits", Application.loadedLevelName);
		}
	}

	[Fact]
	public void J29_Share_TheShareButtonLoadsTheFriendsPage()
	{
		using(Play play = Play.Saved().Run().Die())
		{
			// On the results screen the share button loads the facebook scene.
			play.Do("tap share_button");
			Assert.Equal("facebook", Application.loadedLevelName);
		}
	}

	[Fact]
	public void J30_SmallParts_SheetAnimationDelayedDestroyLoaderAndAnalytics()
	{
		using(Play play = Play.Saved())
		{
			play.Do("wait 0.1");
			Texture_Animation_detail sheet = Play.Find<Texture_Animation_detail>("Enemy_bobobot_spawn_effect");
			HashSet<int> frames = new HashSet<int>();
			// The condition never holds, so Until runs the whole 0.5 s while collecting each frame
			// index the sheet shows; all four, 0 to 3, must appear.
			play.Until(() => { frames.Add(sheet.index); return false; }, 0.5f);
			Assert.Equal(new HashSet<int> { 0, 1, 2, 3 }, frames);

			GameObject blast = (GameObject)Object.Instantiate(Play.Find<Mine>("mine_0").explode_prefab, Vector3.zero, Quaternion.identity);
			// The explosion object still exists after 0.9 s and is gone by 1.1 s, when the
			// destroyed object tests as false.
			play.Do("wait 0.9");
			Assert.True(blast);
			play.Do("wait 0.2");
			Assert.False(blast);

			play.Do("wait 1", "tap option_screen", "wait 1.2");
			UISprite spinner = Play.Find<Back_button>("back_button").loader_obj.GetComponent<UISprite>();
			// The spinner is switched on by hand, and within 0.6 s it cycles through sprites 1 to
			// 5.
			spinner.gameObject.SetActive(true);
			HashSet<string> names = new HashSet<string>();
			play.Until(() => { names.Add(spinner.spriteName); return false; }, 0.6f);
			Assert.Equal(new HashSet<string> { "1", "2", "3", "4", "5" }, names);

			// Visiting options, stats and upgrades logs one analytics screen name for each.
			play.Do("tap back_button", "wait 1", "tap stats_screen", "wait 1.2", "tap back_button", "wait 1", "tap upgrade_screen", "wait 1.2");
			foreach(string screen in new[] { "Option_Page", "Stats_Page", "Upgrade_Page" }) Assert.Contains("Analytics screen: " + screen, play.Log);
		}
	}
}
