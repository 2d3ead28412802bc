/*
 * Checks the live run: steering and its track bounds, the shield, shooting with pooled bullets,
 * the endless queue of track sections, circuits, enemies and enemy effects. Tests build a Play,
 * usually a saved one already running, and drive it with single touch frames through Frame,
 * gestures and waits through Do, and Until or UntilAlive for waits with a time limit. Track
 * sections, circuits, bullets and enemies all switch between inuse and inpool states and go back
 * to a fixed pool position, which many assertions check. The helper Sections plays frames while
 * keeping the player alive and counts turns and hits; Ahead finds a circuit in front of the
 * player; Take puts one onto the player and returns how many were counted.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run: steering, shield, shooting, the track, circuits, enemies, damage and power-ups.</summary>
public class RunTests
{
	/// <summary>
	/// Shortcut to the player's transform, used for positions and distances throughout.
	/// </summary>
	static Transform Player { get { return CharacterMovement.Reference.transform; } }

	[Fact]
	public void J6_Steering_ThePlayerFollowsTheFingerWithinTheTrack()
	{
		using(Play play = new Play().Run())
		{
			float x = Player.position.x;
			// At the default sensitivity a drag of 1 unit over 0.5 s moves the player 1.5 units in
			// x.
			play.Do("drag 1 0 0.5");
			Assert.Equal(x + 1.5f, Player.position.x, 2);
			Assert.Equal(PState.run, CharacterMovement.Reference.PlayerState);

			// A sideways move of 3 during a touch switches to the right or left shooting state,
			// and lifting the finger returns to run.
			play.Frame(TouchPhase.Began);
			play.Frame(TouchPhase.Moved, 3, 0);
			Assert.Equal(PState.run_shoot_R, CharacterMovement.Reference.PlayerState);
			play.Frame(TouchPhase.Moved, -3, 0);
			Assert.Equal(PState.run_shoot_L, CharacterMovement.Reference.PlayerState);
			play.Frame(TouchPhase.Ended);
			Assert.Equal(PState.run, CharacterMovement.Reference.PlayerState);

			// Oversized drags stop at the track's edges: x is held at plus or minus 24, and y at
			// the two limits asserted here, which the corner test reuses.
			play.Do("drag 10 10 1.5");
			Assert.Equal(24f, Player.position.x, 3);
			Assert.Equal(9.706843f, Player.position.y, 3);
			play.Do("drag -20 -20 1.5");
			Assert.Equal(-24f, Player.position.x, 3);
			Assert.Equal(-9.944176f, Player.position.y, 3);
		}
	}

	[Fact]
	public void J6_Steering_TheSensitivitySettingScalesTheDragAndAWebSlowsIt()
	{
		// The saved sensitivity of 3 triples the drag: 1 unit now moves the player 4.5 in x
		// instead of 1.5.
		using(Play play = Play.Saved("secretive=3").Run())
		{
			float x = Player.position.x;
			play.Do("drag 1 0 0.5");
			Assert.Equal(x + 4.5f, Player.position.x, 2);

			// After half a second a spider exists; its web is moved onto the player, which sets
			// touch_delay to 0.05 and shows the web overlay.
			play.Do("wait 0.5");
			GameObject web = Play.Find<Spider>("Enemy_spider").spider_web;
			web.transform.position = Player.position;
			play.Do("wait 0.1");
			Assert.Equal(0.05f, CharacterMovement.Reference.touch_delay);
			Assert.True(Play.Shown("web_over_screen"));
			x = Player.position.x;
			play.Frame(TouchPhase.Began);
			play.Frame(TouchPhase.Moved, -2, 0);
			// Under the web, a move of -2 shifts the player less than 0.5 to the left, though
			// without it a 1-unit drag moved 4.5.
			Assert.True(Player.position.x > x - 0.6f + 0.1f);
		}
	}

	[Fact]
	public void J7_Shield_ADoubleTapSpendsAShieldAndBlocksHitsForItsDuration()
	{
		using(Play play = Play.Saved().Run())
		{
			// The saved game has 2 shields; the double tap leaves 1, writes it to the prefs file,
			// shows the shield and blocks hits until somewhere between 2.3 and 2.6 s.
			play.Do("doubletap");
			Assert.Equal(1, PersistantGameData.ShieldAmount);
			Assert.Contains("ShieldAmount=1", File.ReadAllText(play.Prefs));
			Assert.True(CharacterMovement.Reference.shieldObj.enabled);
			Assert.False(Player_Health.Reference.hittable);
			play.Do("wait 2.3");
			Assert.False(Player_Health.Reference.hittable);
			play.Do("wait 0.3");
			Assert.True(Player_Health.Reference.hittable);
			Assert.False(CharacterMovement.Reference.shieldObj.enabled);
		}
	}

	[Fact]
	public void J7_Shield_WithNoShieldsLeftADoubleTapDoesNothing()
	{
		// With no shields saved, a double tap neither spends nor shows a shield, and the player
		// stays hittable.
		using(Play play = Play.Saved("ShieldAmount=0").Run())
		{
			play.Do("doubletap");
			Assert.Equal(0, PersistantGameData.ShieldAmount);
			Assert.False(CharacterMovement.Reference.shieldObj.enabled);
			Assert.True(Player_Health.Reference.hittable);
		}
	}

	[Fact]
	public void J8_Shooting_AHeldTouchFiresPooledBulletsAtALockedEnemyAndTheyComeBack()
	{
		using(Play play = Play.Saved().Run())
		{
			// A Smally is spawned so there is something to lock on to.
			EnemySpawn.Reference.spawnSmally();
			Shoot_Bullet gun = Shoot_Bullet.Reference;
			play.Frame(TouchPhase.Began);
			// Six held frames are not enough to fire; after twelve, the right muzzle flash is on
			// and at least one bullet is out.
			for(int i = 0; i < 6; i++) play.Frame(TouchPhase.Stationary);
			Assert.False(PlayerAnimation.Reference.muzzle_flash_R.activeSelf);
			Assert.DoesNotContain(Thisbulletstate.inuse, gun.bulletstate);
			for(int i = 0; i < 6; i++) play.Frame(TouchPhase.Stationary);
			Assert.True(PlayerAnimation.Reference.muzzle_flash_R.activeSelf);
			// The left flash is on exactly when the dual gun is the current power-up.
			Assert.Equal(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun, PlayerAnimation.Reference.muzzle_flash_L.activeSelf);
			Assert.Contains(Thisbulletstate.inuse, gun.bulletstate);
			Assert.True(gun.locked_on);
			// The locked target's layer must be 8, and the lock-on marker must sit at the target's
			// z, rounded to whole units.
			Assert.Equal(8, gun.lock_on_target.layer);
			Assert.True(gun.lockon_GUI.activeSelf);
			Assert.Equal(gun.lock_on_target.transform.position.z, gun.lockon_GUI.transform.position.z, 0);

			// After release, every bullet is back in the pool within 0.7 s, and pooled bullets sit
			// at y -3000.
			play.Frame(TouchPhase.Ended);
			play.Do("wait 0.7");
			Assert.DoesNotContain(Thisbulletstate.inuse, gun.bulletstate);
			Assert.Equal(-3000f, gun.bullet_pool[0].transform.position.y);
		}
	}

	[Fact]
	public void J8_Shooting_RapidFireWithTheDualGunWaitsForAFreeBulletAtThePoolsEnd()
	{
		using(Play play = Play.Saved().Run())
		{
			// Held above the power-ups, single shots at once, then the dual gun taken with three bullets out.
			Shoot_Bullet gun = Shoot_Bullet.Reference;
			// A shooting rate of 0 fires as fast as the pool allows.
			gun.shooting_rate = 0;
			play.Steer(0, 20);
			// Steering up and waiting for no power-up to be active keeps the start clean; the
			// dual-gun item is marked in use but kept off the track until three bullets are out.
			Assert.True(play.Until(() => Player_Power_Up.Reference.Current_PU == PPU_info.none, 3));
			Power_Up_item item = Power_Up_Spawn.Reference.powerupscript[(int)pu_info.dual_gun];
			item.mystate = pu_state.inuse;
			item.transform.position = new Vector3(500, 500, -1000);
			play.Frame(TouchPhase.Began);
			// With three single-gun bullets in flight, the dual gun is taken by moving the item
			// onto the player.
			Assert.True(play.Until(() => gun.bulletstate.Count(s => s == Thisbulletstate.inuse) == 3, 1, true));
			item.transform.position = Player.position;
			play.Until(() => false, 1.5f, true);
			Assert.Equal(PPU_info.dual_gun, Player_Power_Up.Reference.Current_PU);
			// The log line "0 is inuse" shows firing reached the end of the pool and found slot 0
			// still busy, and more than 20 bullets are out at once.
			Assert.Contains("0 is inuse", play.Log);
			Assert.True(gun.bulletstate.Count(s => s == Thisbulletstate.inuse) > 20);
		}
	}

	[Fact]
	public void J9_EndlessTrack_LeavingTheFrontSectionQueuesANewOneWithCircuitsAndAPowerUp()
	{
		using(Play play = Play.Saved().Run())
		{
			GameObject front = SectionSpawn.Reference.queuesects[0];
			float z = front.transform.position.z;
			play.Do("wait 0.1");
			// In 0.1 s the front section moves 6 units toward the camera, checked to 1 decimal,
			// and the second section sits 60 to 68 units behind it.
			Assert.Equal(z - 6f, front.transform.position.z, 1);
			Assert.InRange(SectionSpawn.Reference.queuesects[1].transform.position.z - front.transform.position.z, 60f, 68f);

			// A retired section may be queued again at once, so the check waits for one that stays out.
			GameObject[] queued = SectionSpawn.Reference.queuesects.ToArray();
			Assert.True(play.Until(() => queued.Any(s => !SectionSpawn.Reference.queuesects.Contains(s)), 3));
			GameObject retired = queued.First(s => !SectionSpawn.Reference.queuesects.Contains(s));
			// The queue stays at three sections; the retired one is back in the pool at its pool
			// z, and the new front is in use.
			Assert.Equal(3, SectionSpawn.Reference.queuesects.Count);
			play.Do("wait 0.1");
			Assert.Equal(SectionState.inpool, retired.GetComponent<Section_move>().ThisSecState);
			Assert.Equal(-1356.908f, retired.transform.position.z, 2);
			Assert.Equal(SectionState.inuse, SectionSpawn.Reference.queue_sect_script[0].ThisSecState);
			// The section added at index 2 carries 9 circuits across its two groups and exactly
			// one power-up child.
			GameObject added = SectionSpawn.Reference.queuesects[2];
			int circuits = 0;
			foreach(string group in new[] { "circuit_group_1", "circuit_group_2" })
			{
				foreach(Transform t in added.transform.Find(group)) if(t.tag == "circuit") circuits++;
			}
			Assert.Equal(9, circuits);
			Assert.Single(added.transform.Cast<Transform>(), t => t.GetComponent<Power_Up_item>() != null);
		}
	}

	[Fact]
	public void J9_EndlessTrack_APlayerAtEachCornerOrWeavingFromWallToWallKeepsGettingSections()
	{
		using(Play play = Play.Saved().Run())
		{
			int turns = 0, hits = 0;
			// The four corners are the track limits that the steering test found.
			Vector2[] corners = { new Vector2(24, 9.706843f), new Vector2(24, -9.944176f), new Vector2(-24, 9.706843f), new Vector2(-24, -9.944176f) };
			foreach(Vector2 corner in corners)
			{
				play.Steer(corner.x - Player.position.x, corner.y - Player.position.y);
				// The player is steered to each corner and held there for 10 rounds of Sections.
				Sections(play, 10, t => {}, ref turns, ref hits);
			}
			// Then it weaves: every 15 steps it steers 48 units, right when t is a multiple of 30
			// (0, 30, ...) and left otherwise (15, 45, ...), which crosses the track from wall to
			// wall.
			Sections(play, 15, t => { if(t % 15 == 0) play.Steer(t % 30 == 0 ? 48 : -48, 0); }, ref turns, ref hits);
			// Over the whole drive, more than 3 turn sections must reach the front and more than 3
			// hazards must be hit.
			Assert.True(turns > 3);
			Assert.True(hits > 3);
		}
	}

	/// <summary>
	/// Plays the frames with the player kept alive: a new section with its power-up comes at least every
	/// 3 s. Counts the turn sections that came to the front and the hazards hit.
	/// </summary>
	static void Sections(Play play, float seconds, System.Action<int> each, ref int turns, ref int hits)
	{
		// Runs seconds * 30 steps of 0.03 s, so 10 gives 300 steps. waited counts steps since the
		// front section last changed and fails at 90.
		int waited = 0;
		GameObject front = SectionSpawn.Reference.queuesects[0];
		for(int t = 0; t < seconds * 30; t++)
		{
			// Health is reset to 2 before every step, so a hit shows as health below 2 and never
			// ends the run.
			Player_Health.Reference.health = 2;
			each(t);
			play.Do("wait 0.03");
			if(Player_Health.Reference.health < 2) hits++;
			Assert.True(++waited < 90, "no new section for 3 s");
			// Nothing more to check until a different section is at the front.
			if(SectionSpawn.Reference.queuesects[0] == front) continue;
			front = SectionSpawn.Reference.queuesects[0];
			waited = 0;
			// SectionSpawn.current_type is read when the front changes; anything but stright
			// counts as a turn.
			if(SectionSpawn.current_type != SectionType.stright) turns++;
			// Each new section at index 2 must carry one power-up and at least one circuit in its
			// first group.
			Assert.Single(SectionSpawn.Reference.queuesects[2].transform.Cast<Transform>(), c => c.GetComponent<Power_Up_item>() != null);
			Assert.Contains(SectionSpawn.Reference.queuesects[2].transform.Find("circuit_group_1").Cast<Transform>(), c => c.tag == "circuit");
		}
	}

	static CircuitStruct Ahead(float within)
	{
		// Returns the in-use circuit with the lowest z that is more than 5 units ahead of the
		// player and within the given distance; First throws if there is none.
		return Circuit_Spawn.Reference.circuits.Where(c => c.circuitstate == ThisCircuitState.inuse && c.cricuit_pool.transform.position.z > Player.position.z + 5
			&& Vector3.Distance(c.cricuit_pool.transform.position, Player.position) < within).OrderBy(c => c.cricuit_pool.transform.position.z).First();
	}

	/// <summary>A circuit meets the player, as one in the player's way does.</summary>
	static int Take(Play play)
	{
		// Returns how much the circuit count rose: 1 normally, 2 while the multiplier is on.
		int count = PersistantGameData.Reference.CircuitAmountCurrentGame;
		CircuitStruct c = Ahead(100);
		c.cricuit_pool.transform.position = Player.position;
		play.Do("wait 0.05");
		Assert.Equal(ThisCircuitState.inpool, c.circuitstate);
		return PersistantGameData.Reference.CircuitAmountCurrentGame - count;
	}

	[Fact]
	public void J10_Circuits_OneTouchedCountsAndOnesThatPassGoBackToThePoolAtTheCamera()
	{
		using(Play play = Play.Saved().Run())
		{
			// The player is first dragged 10 units up before a circuit is taken.
			play.Do("drag 0 10 1");
			Assert.Equal(1, Take(play));
			// The next circuit ahead is left untouched; its z is recorded while it is in use, so
			// last holds where it was just before it went back to the pool.
			CircuitStruct missed = Ahead(100);
			float last = 0;
			Assert.True(play.Until(() => { if(missed.circuitstate == ThisCircuitState.inuse) last = missed.cricuit_pool.transform.position.z; return missed.circuitstate == ThisCircuitState.inpool; }, 4));
			// A missed circuit goes back to the pool when it is between the camera's z and 40
			// units past it, is reparented to the pool parent and sits at its pool position.
			Assert.InRange(last, Camera.main.transform.position.z, Camera.main.transform.position.z + 40);
			Assert.Same(Circuit_Spawn.Reference.cricuit_pool_parent, missed.cricuit_pool.transform.parent);
			Assert.Equal(0f, Vector3.Distance(missed.inpoolPos, missed.cricuit_pool.transform.position), 3);
		}
	}

	[Fact]
	public void J10_Circuits_TheMultiplierDoublesThemRedAndTheMagnetPullsThemInGreen()
	{
		using(Play play = Play.Saved().Run())
		{
			Circuit_Spawn spawn = Circuit_Spawn.Reference;
			// Power-up 2 turns circuits red and each one counts twice.
			Player_Power_Up.Reference.GetAPowerUp(2);
			Assert.Same(spawn.red, spawn.circuit_render[0].material);
			Assert.Equal(2, Take(play));

			// Power-up 1 turns them green, and the farthest circuit ahead within 55 units closes
			// in by more than 10 units in 0.05 s.
			Player_Power_Up.Reference.GetAPowerUp(1);
			Assert.Same(spawn.green, spawn.circuit_render[0].material);
			Transform pulled = Circuit_Spawn.Reference.circuits.Where(c => c.circuitstate == ThisCircuitState.inuse && c.cricuit_pool.transform.position.z > Player.position.z)
				.OrderBy(c => c.cricuit_pool.transform.position.z).Last(c => Vector3.Distance(c.cricuit_pool.transform.position, Player.position) < 55).cricuit_pool.transform;
			float before = Vector3.Distance(pulled.position, Player.position);
			play.Do("wait 0.05");
			Assert.True(Vector3.Distance(pulled.position, Player.position) < before - 10);
		}
	}

	[Fact]
	public void J10_Circuits_AnObstacleSectionGetsNoneAndTheNextSectionsStillGetTheirs()
	{
		// Starts from the saved game without running, so a pooled section can be changed before
		// the track queues it.
		using(Play play = Play.Saved())
		{
			play.Do("wait 1");
			GameObject obstacle = SectionSpawn.Reference.poolsects.First(s => !SectionSpawn.Reference.queuesects.Contains(s));
			// The spare section is renamed as an obstacle section and loses both circuit groups,
			// then the run starts.
			obstacle.name = "Level_Section_obstacle_blades";
			Object.Destroy(obstacle.transform.Find("circuit_group_1").gameObject);
			Object.Destroy(obstacle.transform.Find("circuit_group_2").gameObject);
			play.Run();
			// Once it reaches index 2 no circuit points are queued for it; the section after it
			// must get circuits again within 3 s.
			Assert.True(play.UntilAlive(() => SectionSpawn.Reference.queuesects[2] == obstacle, 20));
			Assert.Empty(Circuit_Spawn.Reference.Nextpoints);
			Assert.True(play.UntilAlive(() => SectionSpawn.Reference.queuesects[2] != obstacle, 3));
			Assert.Contains(SectionSpawn.Reference.queuesects[2].transform.Find("circuit_group_1").Cast<Transform>(), c => c.tag == "circuit");
		}
	}

	[Fact]
	public void J11_Enemies_SpawningOpensAtTheTriggerAndBulletsKillAnEnemyBackIntoThePool()
	{
		using(Play play = Play.Saved().Run())
		{
			// Spawning is open from the start, and some spawn point gets an enemy within 2.5 s.
			Assert.True(EnemySpawn.Reference.okay_to_spawn);
			Assert.True(play.Until(() => EnemySpawn.Reference.spawnpoints.Any(p => p.have_enemy), 2.5f));

			EnemySpawn.Reference.spawnSmally();
			// Aiming at the origin and holding the touch must lock on to an Enemy within 1 s.
			play.Aim(Vector3.zero);
			int kills = PersistantGameData.Reference.EnemiesKilledCurrentGame;
			play.Frame(TouchPhase.Began);
			Assert.True(play.Until(() => Shoot_Bullet.Reference.locked_on && Shoot_Bullet.Reference.lock_on_target.GetComponent<Enemy>() != null, 1, true));
			Enemy target = Shoot_Bullet.Reference.lock_on_target.GetComponent<Enemy>();
			// A bullet hit lowers health below 7, shows the orange hit mark and leaves the
			// material's red and green summing to 255.
			Assert.True(play.Until(() => target.health < 7, 1, true));
			Assert.True(target.hit_orange.renderer.enabled);
			Assert.Equal(255f, target.mat.color.g + target.mat.color.r);
			// The enemy dies within 2 s, the kill count rises, and 0.05 s later it is back at its
			// pool position with health reset to 7.
			Assert.True(play.Until(() => target.enemystate == es.inpool, 2, true));
			Assert.True(PersistantGameData.Reference.EnemiesKilledCurrentGame > kills);
			play.Do("wait 0.05");
			Assert.Equal(0f, Vector3.Distance(target.inpoolpos, target.transform.position), 3);
			Assert.Equal(7, target.health);
		}
	}

	[Fact]
	public void J11_Enemies_AfterTenKillsWithAllSlotsEmptyTheCannonComesAndLeavesAfterTenSeconds()
	{
		using(Play play = Play.Saved())
		{
			// The intro is played through by hand with no Run, then the kill counter is set to 10.
			play.Do("wait 1", "tap start_screen", "wait 7");
			System_manager.Reference.temp_current_kill = 10;
			Enemy cannon = EnemySpawn.Reference.pool_enemy_script[5];
			// The cannon (pool slot 5) comes in use within 5 s, resets the counter to 0 and
			// appears at the second point of spawn point 0.
			Assert.True(play.Until(() => cannon.enemystate == es.inuse, 5));
			Assert.Equal(0, System_manager.Reference.temp_current_kill);
			Assert.Equal(EnemySpawn.Reference.spawnpoints[0].points[1].transform.position, cannon.transform.position);
			play.Do("wait 1");
			// While the cannon is out, spawning is closed; it leaves within 10 s, spawning
			// reopens, and the power-up log line never appears.
			Assert.False(EnemySpawn.Reference.okay_to_spawn);
			Assert.True(play.Until(() => cannon.enemystate == es.inpool, 10));
			Assert.True(EnemySpawn.Reference.okay_to_spawn);
			Assert.DoesNotContain("U Get a power up!", play.Log);
		}
	}

	[Fact]
	public void J11_Enemies_AFreeSlotWaitsWhileAllFiveEnemiesAreInUse()
	{
		using(Play play = Play.Saved().Run())
		{
			// The direct spawns put two enemies in slot 0 and three in slot 2; the cannon frees slot 2 as it leaves.
			EnemySpawn spawn = EnemySpawn.Reference;
			spawn.spawnCannon();
			spawn.spawnBobobot();
			spawn.spawnCharger();
			spawn.spawnMine();
			spawn.spawnSmally();
			spawn.spawnSpider();
			// The cannon leaving within 11 s frees slot 2; the slot then stays empty for 3 s
			// because the other five enemies are still in use.
			Assert.True(play.UntilAlive(() => !spawn.spawnpoints[2].have_enemy, 11));
			Assert.Equal(es.inpool, spawn.pool_enemy_script[5].enemystate);
			Assert.False(play.UntilAlive(() => spawn.spawnpoints[2].have_enemy, 3));
			// Killing the enemy in pool slot 3 by setting its health to 0 lets slot 2 fill within
			// a second.
			spawn.pool_enemy_script[3].health = 0;
			Assert.True(play.UntilAlive(() => spawn.spawnpoints[2].have_enemy, 1));
		}
	}

	[Fact]
	public void J12_EnemyKinds_TheBobobotsInkCloudCoversTheScreen()
	{
		using(Play play = Play.Saved().Run())
		{
			EnemySpawn.Reference.spawnBobobot();
			// Aiming at the Bobobot leads to the ink overlay within 6 s, by which time the cloud
			// is back in the pool.
			play.Aim(Bobobt.Reference.transform.position);
			Assert.True(play.Until(() => Play.Shown("ink_screen_outer"), 6));
			Assert.Equal(cloudinfo.inpool, Bobobt.Reference.cloudstate);
			Assert.True(Play.Shown("ink_group"));
			play.Do("wait 1");
			// A second later the ink group has slid down (negative y offset), and the overlay is
			// gone within 3 s more.
			Assert.True(Play.Find<UIAnchor>("ink_group").relativeOffset.y < 0);
			Assert.True(play.UntilAlive(() => !Play.Shown("ink_screen_outer"), 3));
		}
	}
}
