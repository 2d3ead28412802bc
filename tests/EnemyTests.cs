/*
 * Tests each enemy kind's own rules in a running game: the charger, the smally's slime, the spider
 * and its web, the mine layouts and their chain, the cannon, and the fans on track sections. Most
 * tests call one of EnemySpawn's direct spawn methods to place the enemy at once. They then step
 * frames with Until and check enemy states, the player's health and the cause recorded in
 * way_of_death. Pool slots and section indices are read by fixed number, so reordering the pools
 * breaks these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The enemy kinds' own rules, each placed by the spawner's direct spawns.</summary>
public class EnemyTests
{
	/// <summary>
	/// Read through CharacterMovement.Reference on each use, since each test's Play starts the game
	/// over.
	/// </summary>
	static Transform Player { get { return CharacterMovement.Reference.transform; } }

	[Fact]
	public void J12_EnemyKinds_TheChargerIsHittableOnlyWhenItStopsToShootAndItsBulletHits()
	{
		using(Play play = Play.Saved().Run())
		{
			EnemySpawn.Reference.spawnCharger();
			Enemy charger = EnemySpawn.Reference.pool_enemy_script[1];
			Charger roll = charger.GetComponent<Charger>();
			// The charger cycles through rolling, attack, stop and back to rolling. It cannot be
			// hit while rolling and can be hit a few frames into attack.
			Assert.True(play.Until(() => roll.mystate == charger_state.rolling, 2));
			play.Do("wait 0.1");
			Assert.False(charger.hittable);
			Assert.True(play.Until(() => roll.mystate == charger_state.attack, 2.5f));
			play.Do("wait 0.05");
			Assert.True(charger.hittable);
			Assert.True(play.Until(() => roll.mystate == charger_state.stop, 1));
			// Its bullet hits the player, recorded as way_of_death 1, and health drops to 1.
			Assert.True(play.Until(() => Player_Health.Reference.way_of_death == 1, 2));
			Assert.Equal(1, Player_Health.Reference.health);
			Assert.True(play.Until(() => roll.mystate == charger_state.rolling, 1.5f));
		}
	}

	[Fact]
	public void J12_EnemyKinds_TheSmallysSlimeOnTheFloorHitsAndIsCleared()
	{
		using(Play play = Play.Saved().Run())
		{
			EnemySpawn.Reference.spawnSmally();
			Assert.True(play.Until(() => Smally.Reference.slimestate == slimeinfo.onfloor, 5));
			// Steering by the x gap between the slime ball and the player puts the player over the
			// slime, which lies on the floor at y -15.70, checked to two decimals.
			play.Steer(Smally.Reference.slime_ball.transform.position.x - Player.position.x, 0);
			Assert.Equal(-15.70f, Smally.Reference.slime_poped.transform.position.y, 2);
			Assert.True(play.Until(() => Player_Health.Reference.way_of_death == 5, 2));
			// The hit is recorded as way_of_death 5, and the slime goes back to its pool with its
			// destroy effect shown.
			Assert.Equal(slimeinfo.inpool, Smally.Reference.slimestate);
			Assert.True(Smally.Reference.slime_destory.activeSelf);
		}
	}

	[Fact]
	public void J12_EnemyKinds_TheSpiderWalksJumpsAndItsWebSlowsThePlayer()
	{
		using(Play play = Play.Saved().Run())
		{
			EnemySpawn.Reference.spawnSpider();
			Transform spider = EnemySpawn.Reference.enemy_pool[4].transform;
			play.Do("wait 0.1");
			// The x is taken after 0.1 s. Half a second later the spider has moved more than 5
			// units along x at y -10, and it is above y 0 once its web is in use.
			float x = spider.position.x;
			play.Do("wait 0.5");
			Assert.True(System.Math.Abs(spider.position.x - x) > 5);
			Assert.Equal(-10f, spider.position.y);
			Assert.True(play.Until(() => Spider.webstate == webs.inuse, 5));
			Assert.True(spider.position.y > 0);
			// While the web holds, the touch delay rises to 0.05 and the web overlay shows; within
			// 2.5 s the delay is back to 0.
			Assert.True(play.Until(() => CharacterMovement.Reference.touch_delay == 0.05f, 2));
			Assert.True(Play.Shown("web_over_screen"));
			Assert.True(play.Until(() => CharacterMovement.Reference.touch_delay == 0, 2.5f));
		}
	}

	[Fact]
	public void J12_EnemyKinds_MinesTakeOneOfTheirLayoutsAndTouchingOneHurts()
	{
		using(Play play = Play.Saved().Run())
		{
			Mine_Position layout = GameObject.Find("Enemy_mine").GetComponent<Mine_Position>();
			string[] layouts = new string[5];
			// Each random_set from 0 to 4 is tried, and clearing sorted makes the mines take that
			// layout on the next frame. Each mine maps to the index of the set point it sits on
			// within 0.01 units, or to -1.
			for(int r = 0; r < 5; r++)
			{
				Mine_Position.random_set = r;
				Mine_Position.sorted = false;
				play.Do("wait 0.05");
				int[] points = layout.mines.Select(m => layout.sets.FindIndex(s => Vector3.Distance(s.position, m.transform.position) < 0.01f)).ToArray();
				// All five mines must sit on five different set points.
				Assert.Equal(5, points.Where(p => p >= 0).Distinct().Count());
				layouts[r] = string.Join(",", points);
			}
			// Layouts 2 and 3 place the mines alike, so the five values give four distinct
			// layouts.
			Assert.Equal(layouts[2], layouts[3]);
			Assert.Equal(4, layouts.Distinct().Count());

			EnemySpawn.Reference.spawnMine();
			Mine red = layout.mines[1].GetComponent<Mine>();
			play.Do("wait 0.1");
			// Moving the red mine onto the player hurts: way_of_death 3 and health 1. The mine's
			// collider then becomes a trigger and its red model is hidden.
			red.transform.position = Player.position;
			play.Do("wait 0.05");
			Assert.Equal(3, Player_Health.Reference.way_of_death);
			Assert.Equal(1, Player_Health.Reference.health);
			Assert.True(red.collider.isTrigger);
			Assert.False(red.transform.Find("Enemy_mine_red_prefab").gameObject.activeSelf);
		}
	}

	[Fact]
	public void J12_EnemyKinds_AGreenMinesDeathSetsOffTheChainAndCountsAKill()
	{
		using(Play play = Play.Saved().Run())
		{
			EnemySpawn.Reference.spawnMine();
			Enemy group = EnemySpawn.Reference.pool_enemy_script[2];
			Mine[] mines = group.GetComponent<Mine_Position>().mines.Select(m => m.GetComponent<Mine>()).ToArray();
			play.Do("wait 0.1");
			int kills = PersistantGameData.Reference.EnemiesKilledCurrentGame;
			// Zeroing the first mine's health sets off the chain: four explosion clones appear
			// within a second, the group returns to the pool, and the whole group counts as a
			// single kill.
			mines[0].personal_health = 0;
			Assert.True(play.Until(() => Engine.Objects.Count(o => o.name == "mine_explosion(Clone)") == 4, 1));
			Assert.True(play.Until(() => group.enemystate == es.inpool, 1.5f));
			Assert.Equal(kills + 1, PersistantGameData.Reference.EnemiesKilledCurrentGame);

			EnemySpawn.Reference.spawnMine();
			play.Do("wait 0.1");
			// A second spawn of the same group restores each mine's child, collider and starting
			// health, so the chain and its one kill repeat.
			Assert.All(mines, m => Assert.True(m.transform.GetChild(0).gameObject.activeSelf && m.collider.enabled && m.personal_health == m.intital_personal_health));
			mines[0].personal_health = 0;
			Assert.True(play.Until(() => group.enemystate == es.inpool, 1.5f));
			Assert.Equal(kills + 2, PersistantGameData.Reference.EnemiesKilledCurrentGame);
		}
	}

	[Fact]
	public void J12_EnemyKinds_TheCannonFallsToBulletsAndGivesAPowerUp()
	{
		using(Play play = Play.Saved().Run())
		{
			EnemySpawn.Reference.spawnCannon();
			Enemy cannon = EnemySpawn.Reference.pool_enemy_script[5];
			// The hand is lined up with the origin, and the finger is held from Began on through
			// Until's holding frames. It keeps shooting until the cannon is back in its pool,
			// which logs the power-up message and raises the kill count.
			play.Aim(Vector3.zero);
			int kills = PersistantGameData.Reference.EnemiesKilledCurrentGame;
			play.Frame(TouchPhase.Began);
			Assert.True(play.Until(() => cannon.enemystate == es.inpool, 6, true));
			Assert.Contains("U Get a power up!", play.Log);
			Assert.True(PersistantGameData.Reference.EnemiesKilledCurrentGame > kills);
		}
	}

	[Fact]
	public void J12_EnemyKinds_FansSpinAndFadeOncePassed()
	{
		using(Play play = Play.Saved().Run())
		{
			Fan fan = SectionSpawn.Reference.queuesects[1].transform.Find("fan").GetComponent<Fan>();
			// In 0.1 s the fan turns 5 degrees about z, checked to whole degrees. It stays opaque
			// until the player is 10 units past it, then fades.
			float angle = fan.transform.eulerAngles.z;
			play.Do("wait 0.1");
			Assert.Equal(angle + 5, fan.transform.eulerAngles.z, 0);
			Assert.Equal(1f, fan.fan_render.material.color.a);
			Assert.True(play.Until(() => fan.transform.position.z < Player.position.z - 10, 3));
			Assert.True(fan.fan_render.material.color.a < 1);
		}
	}
}
