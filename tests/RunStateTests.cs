/*
 * Drives a saved game through a run with the Play harness and checks health loss, power-up
 * pickups, the HUD labels, pausing and the save-me prompt. Each test opens a Play in a using
 * block; all but one start from Play.Saved().Run(), sometimes with a saved setting such as
 * "SaveMeAmount=0" passed in. The tests read, and at times write, fields of the game's static
 * Reference objects directly. They advance game time with Do("wait …") or Until, then assert on
 * that state and on which named UI objects Play.Shown reports. The helper Take forces a power-up
 * of a chosen kind onto the player.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Damage, power-ups, the HUD, pause and save-me.</summary>
public class RunStateTests
{
	/// <summary>
	/// Shortcut to the player's transform, read for its position by the helper and several tests.
	/// </summary>
	static Transform Player { get { return CharacterMovement.Reference.transform; } }
	/// <summary>
	/// Z rotation of the save-me pointer in degrees as Unity reports it (0 to 360); the tests
	/// compare readings taken a set time apart.
	/// </summary>
	static float Pointer { get { return In_Game_And_Pause.Reference.sm_pointer.transform.eulerAngles.z; } }

	[Fact]
	public void J13_Damage_AnObstacleTakesAHealthPointWithAFlashAShakeAndARecovery()
	{
		// The saved start has 2 health (the shielded test below asserts it stays at 2), so one hit
		// should leave 1.
		using(Play play = Play.Saved().Run())
		{
			float y = Camera.main.transform.position.y;
			// Steering hard left runs the player into a hazard; Until's result is asserted, so the
			// hit must register within the 2 s limit.
			play.Steer(-30, 0);
			Assert.True(play.Until(() => Player_Health.Reference.way_of_death == 4, 2));
			Assert.Equal(1, Player_Health.Reference.health);
			Assert.Equal(PState.hitted, CharacterMovement.Reference.PlayerState);
			Assert.True(Play.Shown("red_damage_screen"));
			// The hit shakes the camera up by 1 unit, checked to 3 decimals, and the next wait
			// expects it back at the old height after 0.2 s.
			Assert.Equal(y + 1, Camera.main.transform.position.y, 3);
			Assert.True(Play.Shown("health_1"));
			Assert.False(Play.Shown("health_2"));

			play.Do("wait 0.2");
			Assert.Equal(y, Camera.main.transform.position.y, 3);
			// The red flash is still shown but fading, so its alpha must already be below 1.
			Assert.True(Play.Find<UITexture>("red_damage_screen").alpha < 1);
			Assert.True(play.Until(() => CharacterMovement.Reference.PlayerState == PState.run, 1));
			// The flash lingers a little after the state returns to run, hence the extra 0.05 s
			// before checking it is hidden.
			play.Do("wait 0.05");
			Assert.False(Play.Shown("red_damage_screen"));
		}
	}

	[Fact]
	public void J13_Damage_NothingWhileShielded()
	{
		using(Play play = Play.Saved().Run())
		{
			// The double tap spends a shield and makes the player unhittable for roughly 2.3 to
			// 2.6 s (see the shield tests), so the same steer into the hazard costs no health.
			play.Do("doubletap");
			play.Steer(-30, 0);
			play.Do("wait 2");
			Assert.Equal(2, Player_Health.Reference.health);
			Assert.NotEqual(4, Player_Health.Reference.way_of_death);
		}
	}

	/// <summary>
	/// Forces one pooled power-up of the given kind onto the player; it relies on powerupscript
	/// being ordered so that the enum value is the index. The item first sits for one 0.05 s wait
	/// at the same far-off spot that a pickup sends it back to, then is moved onto the player, and
	/// the second wait lets the pickup register.
	/// </summary>
	static void Take(Play play, pu_info kind)
	{
		Power_Up_item item = Power_Up_Spawn.Reference.powerupscript[(int)kind];
		item.mystate = pu_state.inuse;
		item.back = true;
		item.transform.position = new Vector3(500, 500, -1000);
		play.Do("wait 0.05");
		item.transform.position = Player.position;
		play.Do("wait 0.05");
	}

	[Fact]
	public void J14_PowerUps_OneIsTakenCountedAndPutBack()
	{
		using(Play play = Play.Saved().Run())
		{
			// Picks a power-up already on the track more than 10 units ahead, so it is one the
			// player has not reached yet; First throws if there is none.
			Power_Up_item item = Power_Up_Spawn.Reference.powerupscript.First(p => p.mystate == pu_state.inuse && p.transform.position.z > Player.position.z + 10);
			int count = PersistantGameData.Reference.PowerUpsCollectedCurrentGame;
			item.transform.position = Player.position;
			play.Do("wait 0.05");
			Assert.Equal(count + 1, PersistantGameData.Reference.PowerUpsCollectedCurrentGame);
			Assert.Equal(pu_state.inpool, item.mystate);
			// A collected item returns to the pool: its state is inpool and it sits back at the
			// pool position.
			Assert.Equal(new Vector3(500, 500, -1000), item.transform.position);
		}
	}

	[Fact]
	public void J14_PowerUps_EachKindDoesItsWorkForItsTime()
	{
		using(Play play = Play.Saved().Run())
		{
			Player_Power_Up power = Player_Power_Up.Reference;
			// Steering up keeps the player off the track's own power-ups, so only the ones forced
			// by Take count.
			play.Steer(0, 20);
			Take(play, pu_info.dual_gun);
			Assert.Equal(PPU_info.dual_gun, power.Current_PU);
			// The dual gun is still on at 2.3 s and gone by 2.6 s, the same window the shield test
			// uses.
			play.Do("wait 2.3");
			Assert.Equal(PPU_info.dual_gun, power.Current_PU);
			play.Do("wait 0.3");
			Assert.Equal(PPU_info.none, power.Current_PU);

			Take(play, pu_info.magnet);
			Assert.Equal(PPU_info.magnet, power.Current_PU);
			Assert.True(power.magnet_effect.enabled);
			Take(play, pu_info.multiplier);
			Assert.Equal(PPU_info.multiplier, power.Current_PU);
			Take(play, pu_info.shield);
			// The saved game starts with 2 shields, so one shield pickup gives 3.
			Assert.Equal(3, PersistantGameData.ShieldAmount);

			int count = PersistantGameData.Reference.PowerUpsCollectedCurrentGame;
			// At full health (2) a health pickup is not counted as collected; at 1 health the
			// second one raises health to 2.
			Take(play, pu_info.health);
			Assert.Equal(count, PersistantGameData.Reference.PowerUpsCollectedCurrentGame);
			Player_Health.Reference.health = 1;
			Take(play, pu_info.health);
			Assert.Equal(2, Player_Health.Reference.health);

			// A charger is spawned first so the test can see extreme mode clear it: the enemy at
			// pool slot 1 is expected back in the pool after 1.1 s.
			EnemySpawn.Reference.spawnCharger();
			Take(play, pu_info.extreme);
			Assert.Equal(PState.extreme, CharacterMovement.Reference.PlayerState);
			Assert.False(Player_Health.Reference.hittable);
			Assert.False(CharacterMovement.Reference.controllable);
			play.Do("wait 1.1");
			// During extreme mode the track runs at 170; after the further 2.5 s it is back at 60
			// and the player is hittable and controllable again.
			Assert.Equal(170f, System_manager.Reference.move_speed);
			Assert.Equal(es.inpool, EnemySpawn.Reference.pool_enemy_script[1].enemystate);
			play.Do("wait 2.5");
			Assert.Equal(60f, System_manager.Reference.move_speed);
			Assert.Equal(PState.run, CharacterMovement.Reference.PlayerState);
			Assert.True(Player_Health.Reference.hittable);
			Assert.True(CharacterMovement.Reference.controllable);
		}
	}

	[Fact]
	public void J14_PowerUps_MoreKindsAreUnlockedByKills()
	{
		using(Play play = Play.Saved().Run())
		{
			HashSet<pu_info> seen = new HashSet<pu_info>();
			// The lambda always returns false, so Until runs the full 6 s and records the type of
			// every power-up in use along the way.
			System.Func<bool> look = () => { foreach(Power_Up_item p in Power_Up_Spawn.Reference.powerupscript) if(p.mystate == pu_state.inuse) seen.Add(p.power_up_type); return false; };
			play.Until(look, 6);
			// Before any kills, only kinds up to shield in enum order appear; once
			// temp_current_kill is set to 8, a later kind must show up.
			Assert.All(seen, k => Assert.True(k <= pu_info.shield));
			System_manager.Reference.temp_current_kill = 8;
			play.Until(look, 6);
			Assert.Contains(seen, k => k > pu_info.shield);
		}
	}

	[Fact]
	public void J15_HUD_ShowsCircuitsShieldsAGrowingDistanceAndTheMultiplier()
	{
		using(Play play = Play.Saved().Run())
		{
			PersistantGameData data = PersistantGameData.Reference;
			// The circuit and shield labels show the same numbers that the saved data holds.
			Assert.Equal(data.CircuitAmountCurrentGame.ToString(), Play.Find<UILabel>("circuits").text);
			Assert.Equal(PersistantGameData.ShieldAmount.ToString(), Play.Find<UILabel>("shields").text);
			int shown = int.Parse(Play.Find<UILabel>("distance").text);
			Assert.Equal("x1", Play.Find<UILabel>("multiplier").text);
			play.Do("wait 1");
			// At multiplier x1 the distance label grows by 55 to 62 in one second.
			Assert.InRange(int.Parse(Play.Find<UILabel>("distance").text), shown + 55, shown + 62);

			// The multiplier reaches x2 within 9 s and the label gets a TweenScale; half a second
			// later its x scale matches the expected value to 4 decimals.
			Assert.True(play.Until(() => Play.Find<UILabel>("multiplier").text == "x2", 9));
			Assert.NotNull(Play.Find<UILabel>("multiplier").GetComponent<TweenScale>());
			play.Do("wait 0.5");
			Assert.Equal(0.1869427f, Play.Find<UILabel>("multiplier").transform.localScale.x, 4);
		}
	}

	[Fact]
	public void J15_HUD_TheMultiplierStopsAtSixShownAsMax()
	{
		using(Play play = Play.Saved().Run())
		{
			// Writing dis_multi directly sets the multiplier; the label shows x5 after 0.1 s.
			System_manager.Reference.dis_multi = 5;
			play.Do("wait 0.1");
			Assert.Equal("x5", Play.Find<UILabel>("multiplier").text);
			System_manager.Reference.dis_multi = 6;
			int distance = PersistantGameData.Reference.DistanceCurrentGame;
			play.Do("wait 1");
			// At 6 the label reads "Max" and the value stays 6, and the distance grows 350 to 370
			// in a second, about six times the 55 to 62 that x1 gives.
			Assert.Equal("Max", Play.Find<UILabel>("multiplier").text);
			Assert.Equal(6, System_manager.Reference.dis_multi);
			Assert.InRange(PersistantGameData.Reference.DistanceCurrentGame - distance, 350, 370);
		}
	}

	[Fact]
	public void J16_Pause_FreezesTheGameAndResumeCountsThreeTwoOne()
	{
		using(Play play = Play.Saved().Run())
		{
			// Pausing sets the time scale to 0, so the distance does not change over the next
			// second.
			play.Do("tap pause_button");
			Assert.True(Play.Shown("pause"));
			Assert.Equal(0f, Time.timeScale);
			Assert.False(CharacterMovement.Reference.controllable);
			int distance = PersistantGameData.Reference.DistanceCurrentGame;
			play.Do("wait 1");
			Assert.Equal(distance, PersistantGameData.Reference.DistanceCurrentGame);

			// Resume shows the count 3, 2, 1, each step 0.5 s apart; after 1.6 s in all the count
			// is gone, time runs at 1 and control returns.
			play.Do("tap resume_button");
			Assert.False(Play.Shown("pause"));
			Assert.True(Play.Shown("count_3"));
			play.Do("wait 0.5");
			Assert.True(Play.Shown("count_2"));
			play.Do("wait 0.5");
			Assert.True(Play.Shown("count_1"));
			play.Do("wait 0.6");
			Assert.False(Play.Shown("count_1"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(CharacterMovement.Reference.controllable);
		}
	}

	[Fact]
	public void J16_Pause_IsRefusedDuringTheTutorialAndSaveMe()
	{
		using(Play play = new Play())
		{
			// With no saved data the game goes through the tutorial, and tapping pause at this
			// point is refused.
			play.Do("wait 1", "tap start_screen", "wait 9", "tap pause_button");
			Assert.False(System_manager.Reference.pause);
			// The drag and double tap finish both lessons; the 2.5 s wait outlasts the double
			// tap's shield so that the following hits count.
			play.Do("drag 2 0 0.5", "doubletap", "wait 2.5");
			play.Steer(-30, 0);
			Assert.True(play.Until(() => System_manager.Reference.saveme_on, 5));
			play.Do("tap pause_button");
			Assert.False(System_manager.Reference.pause);
			Assert.False(Play.Shown("pause"));
		}
	}

	[Fact]
	public void J17_SaveMe_AtZeroHealthTheTrackStopsThePointerTurnsAndASaveMeGoesOn()
	{
		using(Play play = Play.Saved().Run())
		{
			// A charger plus steering left into hazards takes health to zero within 5 s, and the
			// save-me prompt comes on.
			EnemySpawn.Reference.spawnCharger();
			play.Steer(-30, 0);
			Assert.True(play.Until(() => System_manager.Reference.saveme_on, 5));
			play.Do("wait 0.1");
			Assert.True(Play.Shown("save_me"));
			// The saved game starts with 2 save-mes, as the text captured by Look shows.
			Assert.Contains("save_mes: x 2", play.Look);
			Transform front = SectionSpawn.Reference.queuesects[0].transform;
			float z = front.position.z;
			float angle = Pointer;
			play.Do("wait 1");
			// The front section keeps its z over a second, so the track has stopped, while the
			// pointer turns 8 to 12 degrees.
			Assert.Equal(z, front.position.z);
			Assert.InRange(Pointer - angle, 8, 12);

			int kills = PersistantGameData.Reference.EnemiesKilledCurrentGame;
			// Using a save-me spends one (2 to 1) and writes it to the prefs file, restores health
			// to 2, restarts time and sets the pointer to 300 degrees.
			play.Do("tap save_me_button");
			Assert.Equal(1, PersistantGameData.SaveMeAmount);
			Assert.Contains("SaveMeAmount=1", File.ReadAllText(play.Prefs));
			Assert.Equal(2, Player_Health.Reference.health);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(300f, Pointer, 1);
			play.Do("wait 0.1");
			Assert.False(Play.Shown("save_me"));
			// Once the prompt closes, the track moves again, the kill count has risen and control
			// is back.
			Assert.True(front.position.z < z);
			Assert.True(PersistantGameData.Reference.EnemiesKilledCurrentGame > kills);
			Assert.True(CharacterMovement.Reference.controllable);
		}
	}

	[Fact]
	public void J17_SaveMe_HeldThePointerRunsFasterAndWithoutSaveMesNoToTheBuyPromptEndsTheRun()
	{
		// With no save-mes left, the same crash still brings up the save-me prompt, so the pointer
		// and buy flow can be checked.
		using(Play play = Play.Saved("SaveMeAmount=0").Run())
		{
			play.Steer(-30, 0);
			Assert.True(play.Until(() => System_manager.Reference.saveme_on, 5));
			play.Do("wait 0.1");
			float angle = Pointer;
			play.Do("wait 0.5");
			float slow = Pointer - angle;
			angle = Pointer;
			// The pointer turns at one speed while it is left alone and faster while sm_mitter is
			// held; for both, 0.5 s is measured. Say an unheld 5 degrees would need 17.5 to 22.5
			// degrees held to pass.
			play.Do("tap sm_mitter 0.5");
			Assert.InRange((Pointer - angle) / slow, 3.5f, 4.5f);

			// With none left, tapping save-me opens the buy prompt with time stopped; declining
			// and waiting 2 s leads to the death screen.
			play.Do("tap save_me_button");
			Assert.True(Play.Shown("buy_save_me"));
			Assert.False(Play.Shown("save_me"));
			Assert.Equal(0f, Time.timeScale);
			play.Do("tap buy_no", "wait 2");
			Assert.False(Play.Shown("buy_save_me"));
			Assert.True(Play.Shown("death"));
		}
	}
}
