// The main scene's enemies: the spawner with three slots of six points ahead of the player, and the six
// pooled enemies in the order EnemySpawn's comment gives, parked far off the track.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the enemy spawner and then the six enemies. Mines() runs in the middle of this
	/// method, after the charger and before the smally. The pool list at the end finds the mine
	/// group by name with GameObject.Find, so the group must already exist and be active by then.
	/// </summary>
	static void Enemies()
	{
		EnemySpawn spawner = Node<EnemySpawn>("EnemySpawn");
		// Only points[0] to points[5] of each slot are written below. The points array that
		// ListContainer provides must therefore already exist and hold at least six entries.
		spawner.spawnpoints = new ListContainer[3];
		for(int b = 0; b < 3; b++)
		{
			spawner.spawnpoints[b] = new ListContainer();
			for(int p = 0; p < 6; p++)
			{
				// The points are local to the spawner. x = 8b - 8 gives -8, 0 and 8 for the three
				// slots, and y = -10 + 4p runs from -10 to 10 in steps of 4. z alternates between
				// 60 and 65 with the parity of p. For example, b = 2 and p = 3 gives (8, 2, 65).
				spawner.spawnpoints[b].points[p] = Node("slot_" + b + "_point_" + p, spawner.gameObject, V(8 * b - 8, -10 + 4 * p, 60 + 5 * (p % 2)));
			}
		}

		// Foe parks each enemy at z = 100 * index. The Foe calls use indexes 0, 1, 3, 4 and 5. The
		// mine group takes z 200 itself, which is index 2's spot.
		Enemy bobobot = Foe("Enemy_bobobot", etype.student, 0);
		// A trailing ~ makes each clip loop, and each clip lasts 1 s by default.
		Clips(bobobot.gameObject, "animated_path1~ animated_path2~ animated_path3~");
		Bobobt bobo = bobobot.gameObject.AddComponent<Bobobt>();
		bobo.bobobot_enemy = bobobot;
		// The ink cloud starts inactive and unparented. It is a trigger sphere of radius 6 tagged
		// bobo_ink, parked at x 3000 like every other projectile here, each at its own height.
		bobo.cloud = Solid(Node("ink_cloud", null, V(3000, 50, -1000), false), 6, "bobo_ink", true);
		bobo.bobobotObj = Node("bobobot_body", bobobot.gameObject);
		Clips(bobo.bobobotObj, "bobobot_idle~");

		Enemy charger = Foe("Enemy_charger", etype.charger, 1);
		charger.hit_blue = Mesh("hit_blue", null, false);
		Charger roll = charger.gameObject.AddComponent<Charger>();
		roll.enemy_script = charger;
		roll.charget_obj = Node("charger_body", charger.gameObject);
		// charger_roll loops, while charger_transform_off plays once.
		Clips(roll.charget_obj, "charger_roll~ charger_transform_off");
		// The bullet is a trigger of radius 3, parked 50 units above the ink cloud.
		roll.Charger_Bullet = Solid(Node("charger_bullet", null, V(3000, 100, -1000)), 3, "charger_bullet", true);

		Mines();

		Enemy smally = Foe("Enemy_smally", etype.smaley, 3);
		Clips(smally.gameObject, "animated_path1~ animated_path2~ animated_path3~");
		Smally slimer = smally.gameObject.AddComponent<Smally>();
		slimer.smally_enemy = smally;
		slimer.smally_child = Node("smally_body", smally.gameObject);
		Clips(slimer.smally_child, "smally_ilde~");
		slimer.slime_ball = Solid(Node("slime_ball", null, V(3000, 150, -1000)), 4, "slime", true);
		slimer.slime_poped = Node("slime_poped", null, V(3000, 150, -1000));
		// slime_pop lasts 0.2 s and slime_loop repeats.
		Clips(slimer.slime_poped, "slime_pop:0.2 slime_loop~");
		slimer.slime_destory = Node("slime_destroy", null, V(3000, 150, -1000), false);

		Enemy spider = Foe("Enemy_spider", etype.spider, 4);
		Spider walker = spider.gameObject.AddComponent<Spider>();
		walker.enemy_script = spider;
		walker.walkright = true;
		walker.sprider_obj = Node("spider_body", spider.gameObject);
		Clips(walker.sprider_obj, "spidey_walk_loop~ spidey_jump");
		// This is the radius-12 sphere that Foe gave the spider.
		walker.sprider_collider = spider.GetComponent<SphereCollider>();
		walker.spider_web = Solid(Node("spider_web", null, V(3000, 200, -1000)), 4, "spider_web", true);
		// The web's model child plays web_expand once and then has web_loop as a looping clip.
		Clips(Node("Enemy_spider_web_prefab", walker.spider_web), "web_expand web_loop~");

		Enemy cannon = Foe("Enemy_cannon", etype.cannon, 5);
		Clips(cannon.gameObject, "animated_path4_fodder~");
		// The cannon's own sphere is switched off. Hits land instead on the four fodder parts,
		// each with its own radius-12 collider on EnemyLayer.
		cannon.GetComponent<SphereCollider>().enabled = false;
		// One spawn flash is shared by all four Cannon scripts.
		GameObject spawnFlash = Effect("cannon_spawn_effect");
		for(int i = 0; i < 4; i++)
		{
			// With integer division, x = i % 2 * 2 - 1 and y = i / 2 * 2 - 1 give (-1, -1), (1,
			// -1), (-1, 1) and (1, 1). These are the corners of a 2 by 2 square around the cannon.
			GameObject part = Solid(Node("cannon_fodder_" + i, cannon.gameObject, V(i % 2 * 2 - 1, i / 2 * 2 - 1, 0)), 12, null, false, EnemyLayer);
			Clips(part, "cannon_fodder_idle~");
			Node("cannon_fodder 1", part);
			Cannon c = part.AddComponent<Cannon>();
			c.cannon_enemy = cannon;
			// Each part gets its own hidden hit mesh and its own explosion, so there are four
			// objects named cannon_explosion.
			c.hit_orange = Mesh("hit_orange", null, false);
			c.explode_parent = Explosion("cannon_explosion");
			c.spawn_effect = spawnFlash;
			c.mat = Blank();
		}
		// The pool order is bobobot, charger, mine, smally, spider, cannon. This matches the
		// parking indexes 0 to 5 handed out above.
		spawner.enemy_pool.AddRange(new[] { bobobot.gameObject, charger.gameObject, GameObject.Find("Enemy_mine"), smally.gameObject, spider.gameObject, cannon.gameObject });
	}

	/// <summary>A pooled enemy with its hit, spawn and explode effects, parked at its own spot.</summary>
	static Enemy Foe(string name, etype type, int index)
	{
		// The collider is solid, not a trigger, radius 12 and untagged. It sits on EnemyLayer, the
		// layer that Shoot_Bullet's mask selects.
		GameObject go = Solid(Node(name, null, V(3000, 0, 100 * index)), 12, null, false, EnemyLayer);
		Enemy e = go.AddComponent<Enemy>();
		e.enemy_type = type;
		e.child = Node("model", go);
		e.mat = Blank();
		e.hit_orange = Mesh("hit_orange", null, false);
		e.explode_parent = Explosion(name + "_explosion");
		e.spawn_effect = Effect(name + "_spawn_effect");
		return e;
	}

	/// <summary>
	/// Every explosion is parked at (3100, 0, 0). It holds a hidden shockwave mesh and an inactive
	/// particle node.
	/// </summary>
	static GameObject Explosion(string name)
	{
		GameObject go = Node(name, null, V(3100, 0, 0));
		Mesh("shockwave", go, false);
		Node("Particle System", go, default(Vector3), false);
		return go;
	}

	static GameObject Effect(string name)
	{
		// The object is unparented, so setting position afterwards places it directly in world
		// space.
		GameObject go = Mesh(name, null, false);
		go.transform.position = V(3100, 0, 0);
		go.AddComponent<Texture_Animation_detail>();
		return go;
	}

	/// <summary>
	/// The mine group: five mines, one green (2 hits) whose death sets off the four red ones (5 hits
	/// each), placed on nine layout points; 22 in all, the group's shared health.
	/// </summary>
	static void Mines()
	{
		// The group sits at z 200, the index-2 spot in Foe's spacing, and it stays active so the
		// GameObject.Find in Enemies can see it.
		GameObject group = Node("Enemy_mine", null, V(3000, 0, 200));
		Enemy e = group.AddComponent<Enemy>();
		e.enemy_type = etype.mine;
		Mine_Position layout = group.AddComponent<Mine_Position>();
		layout.enemy_script = e;
		// x = 12 * (i % 3) - 12 gives -12, 0 and 12. Rows are i / 3, giving z 0, 15 and 30, and y
		// is -10, -4 and -10 by row parity. For example, i = 4 gives (0, -4, 15).
		for(int i = 0; i < 9; i++) layout.sets.Add(Node("set_" + i, group, V(12 * (i % 3) - 12, -10 + 6 * (i / 3 % 2), 15 * (i / 3))).transform);
		// A single blast prefab is shared by all five mines. DelayedDestroy sits on the prefab, so
		// it is carried by the prefab's copies.
		GameObject blast = Prefab("mine_explosion");
		blast.AddComponent<DelayedDestroy>();
		layout.mines = new GameObject[5];
		Mine[] mines = new Mine[5];
		for(int i = 0; i < 5; i++)
		{
			// Each mine is a solid radius-4 sphere tagged mine on EnemyLayer, at the group's
			// origin until the layout moves it.
			GameObject go = Solid(Node("mine_" + i, group), 4, "mine", false, EnemyLayer);
			Mine m = mines[i] = go.AddComponent<Mine>();
			m.mine_enemy = e;
			m.mine_type = i == 0 ? mine_info.green : mine_info.red;
			m.personal_health = m.intital_personal_health = i == 0 ? 2 : 5;
			Node(i == 0 ? "Enemy_mine_green_prefab" : "Enemy_mine_red_prefab", go);
			m.mineobj = Node("mine_body", go);
			Clips(m.mineobj, "mine_loop~");
			m.hit_orange = Mesh("hit_orange", null, false);
			m.explode_parent = Explosion("mine_explosion_" + i);
			m.explode_prefab = blast;
			layout.mines[i] = go;
		}
		// Only the green mine is given references to the four red ones. The red mines'
		// greenMines_script is left unset.
		mines[0].greenMines_script = new Mine[] { mines[1], mines[2], mines[3], mines[4] };
	}
}
