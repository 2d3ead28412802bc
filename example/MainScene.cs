// The main scene (circuit_chaser): the title, the player, the track and its enemies, and the run's UI.
// Coordinates: the camera waits at the title where a retry puts it; the player rides 54 units in front
// of it until the first section's StartPoint stops it near the world's origin.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Common must run first: it creates the UI root that every Panel call parents to. Player,
	/// Title, Track and Enemies come last because Player needs the HUD pieces built here.
	/// </summary>
	static void MainScene()
	{
		Common();
		Node<PersistantGameData>("PersistantGameData");
		// This copies the kindle flag that Program sets with --kindle.
		Node<Kindle_checker>("Kindle_checker").iskindle = kindle;
		Node<ChartboostAndroidEventListener>("ChartboostAndroidEventListener");
		Node<GoogleIABEventListener>("GoogleIABEventListener");
		Node<AmazonIAPEventListener>("AmazonIAPEventListener");

		// The camera is tilted 10.05 degrees about x and placed behind the player's start at (0,
		// -10.2, -126.2).
		GameObject cam = Node("Main Camera", null, V(0, 6.2f, -178.1117f));
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = V(10.05f, 0, 0);
		cam.AddComponent<Camera>();
		// Jump_Camera lasts 2 s and each zoom clip 1 s. None of them loop.
		Clips(cam, "Jump_Camera:2 zoom_to_stats zoom_to_friend zoom_to_credit zoom_to_option zoom_to_upgrade zoom_to_buy");
		// The camera carries an untagged trigger sphere of radius 40 on the default layer.
		Solid(cam, 40, null, true);
		CameraMove camera = cam.AddComponent<CameraMove>();
		camera.black_plane = Mesh("black_plane", cam);
		// The plane's renderer is on, but the object itself starts inactive.
		camera.black_plane.SetActive(false);

		// The HUD script sits on the UI root object that Common stored in ui.
		In_Game_And_Pause hud = ui.AddComponent<In_Game_And_Pause>();
		GameObject top = Panel("top_bar");
		CurrencyBar(top);
		GameObject game = Panel("in_game");
		hud.circuit_amount = Label(game, "circuits");
		hud.shield_amount = Label(game, "shields");
		hud.distance_amount = Label(game, "distance");
		hud.distance_multi = Label(game, "multiplier");
		hud.distance_multi.transform.localScale = V(0.1869427f, 0.1869427f, 1);
		// The countdown labels are stored in order 3, 2, 1, and all start hidden.
		hud.counts = new GameObject[] { Label(game, "count_3", "3", false).gameObject, Label(game, "count_2", "2", false).gameObject, Label(game, "count_1", "1", false).gameObject };
		// These two nodes are handed to Player_Health as its healths_gui.
		GameObject[] healths = { Node("health_1", game), Node("health_2", game) };
		Button(game, "pause_button", "Pause", button_type.pause);

		GameObject pause = Panel("pause", false);
		Button(pause, "resume_button", "Resume", button_type.resume);
		Button(pause, "pause_menu_button", "Menu", button_type.menu);

		GameObject saveme = Panel("save_me", false);
		hud.sm_pointer = Node("sm_pointer", saveme);
		// The pointer starts rotated 300 degrees about z.
		hud.sm_pointer.transform.eulerAngles = V(0, 0, 300);
		Button(saveme, "sm_mitter", "", button_type.sm_mitter);
		Button(saveme, "save_me_button", "Save me", button_type.sm_button);
		hud.save_me_amount = Label(saveme, "save_mes");
		hud.spark_particle = new GameObject[] { Particles("sm_spark_1", saveme), Particles("sm_spark_2", saveme) };

		hud.buysaveme_obj = Panel("buy_save_me", false);
		Label(hud.buysaveme_obj, "buy_question", "Buy 5 save-mes?");
		Button(hud.buysaveme_obj, "buy_yes", "Yes", button_type.sm_yes);
		Button(hud.buysaveme_obj, "buy_no", "No", button_type.sm_no);

		GameObject death = hud.DeathGUI = Panel("death", false);
		// The result labels are in the order distance, circuits, kills, score.
		hud.death_lables = new UILabel[] { Label(death, "distance_result"), Label(death, "circuits_result"), Label(death, "kills_result"), Label(death, "score_result") };
		hud.newscore_sprite = Label(death, "new_best", "New best!", false).gameObject;
		// Each message's index in death_message equals the cause's position in this array, so
		// reordering the causes changes which label each index shows.
		string[] causes = { "a fan", "a charger's bullet", "a flame", "a mine", "an obstacle", "a slime" };
		hud.death_message = new GameObject[causes.Length];
		for(int i = 0; i < causes.Length; i++) hud.death_message[i] = Label(death, "death_cause_" + i, "Killed by " + causes[i], false).gameObject;
		Button(death, "menu_button", "Menu", button_type.menu);
		Button(death, "retry_button", "Retry", button_type.retry);
		Button(death, "upgrade_button", "Upgrade", button_type.upgrade);
		Button(death, "share_button", "Share", button_type.share);

		hud.loading_obj = Panel("loading", false);
		hud.loading_message = Label(hud.loading_obj, "loading_message", "Loading...").gameObject;
		// The spinner is active under the loading message, with its sprite set to "1". The
		// time-out message below starts hidden.
		Loader(hud.loading_message, "loading_spinner", true);
		hud.time_out_message = Label(hud.loading_obj, "time_out_message", "Timed out", false).gameObject;

		hud.rate_message = Panel("rate", false);
		Label(hud.rate_message, "rate_question", "Rate this game?");
		Button(hud.rate_message, "rate_yes", "Yes", button_type.rate_yes);
		Button(hud.rate_message, "rate_no", "No", button_type.rate_no);
		Button(hud.rate_message, "rate_later", "Later", button_type.rate_later);

		hud.quite_message = Panel("quit", false);
		Label(hud.quite_message, "quit_question", "Quit the game?");
		Button(hud.quite_message, "quit_yes", "Yes", button_type.quit_yes);
		Button(hud.quite_message, "quit_no", "No", button_type.quit_no);

		GameObject overlays = Panel("overlays");
		// The black screen starts active, while the four overlay screens below start inactive.
		hud.black_screen = Node<UITexture>("black_screen", overlays).gameObject;
		UITexture[] screens = new UITexture[4];
		// The order matters: Player assigns screens[0] to screens[3] by index to the red damage,
		// web, outer ink and ink group screens.
		string[] screenNames = { "red_damage_screen", "web_over_screen", "ink_screen_outer", "ink_group" };
		for(int i = 0; i < screenNames.Length; i++) screens[i] = Node<UITexture>(screenNames[i], overlays, default(Vector3), false);

		GameObject lessons = Panel("tutorial");
		// Tutorial lives on its own object outside the UI root. Its two hints are hidden labels in
		// the tutorial panel.
		Tutorial tutorial = Node<Tutorial>("Tutorial");
		tutorial.first_hint = Label(lessons, "lesson_drag", "Drag to move", false).gameObject;
		tutorial.sec_hint = Label(lessons, "lesson_double_tap", "Double tap for a shield", false).gameObject;

		// System_manager is given the in-game, save-me and pause panels.
		System_manager system = Node<System_manager>("System_manager");
		system.InGameGUI = game;
		system.saveme_panel = saveme;
		system.pause_panel = pause;

		Player(hud, healths, screens, tutorial);
		Title(camera);
		Track();
		Enemies();
	}

	static void Player(In_Game_And_Pause hud, GameObject[] healths, UITexture[] screens, Tutorial tutorial)
	{
		// The player is a trigger sphere of radius 3 tagged Player, on the default layer.
		GameObject player = Solid(Node("Player", null, V(0, -10.2f, -126.2f)), 3, "Player", true);
		// defective_mode, defective_alive and Opening_Jump last 2 s, and every other clip lasts 1
		// s. None of them loop.
		Clips(player, "defective_sound defective_mode:2 defective_alive:2 Opening_Jump:2 run_tony run_shoot_tony run_shoot_L_tony run_shoot_R_tony hover_start_tony"
			+ " hover_onehanded_tony hover_onehanded_L_tony hover_onehanded_R_tony hover_dual_shoot_tony hover_dual_shoot_L_tony hover_dual_shoot_R_tony"
			+ " run_dual_shoot_tony run_dual_shoot_L_tony run_dual_shoot_R_tony hover_damaged_tony");
		// Tony is the visible body, and Tony_explode is its hidden replacement with a 2 s explode
		// clip.
		GameObject tony = hud.TonyReal = Node("Tony", player);
		hud.TonyExplode = Node("Tony_explode", player, default(Vector3), false);
		Clips(hud.TonyExplode, "explode_tony:2");

		CharacterMovement move = player.AddComponent<CharacterMovement>();
		move.tutorial_script = tutorial;
		move.eyes = Node("eyes", tony);
		Clips(move.eyes, "eyes_closed_tony eyes_open_tony");
		// The shield mesh is active but its renderer is off. Its spin clip loops.
		move.shieldObj = Mesh("shield", player, false).GetComponent<MeshRenderer>();
		Clips(move.shieldObj.gameObject, "shield_spin~");
		// kick_spark is unparented and inactive, and holds two particle systems.
		move.kick_spark = Node("kick_spark", null, default(Vector3), false);
		move.sparks = new ParticleSystem[] { Particles("spark_1", move.kick_spark).particleSystem, Particles("spark_2", move.kick_spark).particleSystem };
		move.shadow = Node("shadow", player);
		// Santa stands 6 units to the right and 2.2 units ahead of the player's start.
		move.santa = Node("santa", null, V(6, -10, -124));
		Clips(move.santa, "santa_crazy_pressing:2 santa_kicked");

		PlayerAnimation anim = player.AddComponent<PlayerAnimation>();
		// The muzzle flashes sit at the same local points as the hands made below, (±3, 1, 3).
		anim.muzzle_flash_R = Node("muzzle_flash_R", player, V(3, 1, 3), false);
		anim.muzzle_flash_L = Node("muzzle_flash_L", player, V(-3, 1, 3), false);
		anim.thrusters = new GameObject[] { Node("thruster", player, V(0, -1, -1), false) };
		Clips(anim.thrusters[0], "long_thruster short_thruster");
		anim.exhaust = new GameObject[] { Node("exhaust", player, V(0, 0, -2), false) };
		Clips(anim.exhaust[0], "exhaust_left exhaust_right exhaust_straight");

		Player_Health health = player.AddComponent<Player_Health>();
		health.healths_gui = healths;
		health.web_obj = Node("web", player, default(Vector3), false);
		health.web_spark_particle = Particles("web_spark", player);
		health.red_damage_screen = screens[0];
		health.web_over_screen = screens[1];
		health.ink_screen_outer = screens[2];
		health.ink_group = screens[3];
		// A UIAnchor is added to the ink group screen and also kept as its own field.
		health.ink_group_anchor = screens[3].gameObject.AddComponent<UIAnchor>();

		Player_Power_Up power = player.AddComponent<Player_Power_Up>();
		power.magnet_effect = Mesh("magnet", player, false).GetComponent<MeshRenderer>();
		Clips(power.magnet_effect.gameObject, "magnet_spin~");
		power.extreme_effect = Node("extreme", player);
		Clips(power.extreme_effect, "extreme_move~");
		// Three hidden flame meshes sit under the extreme effect.
		for(int i = 0; i < 3; i++) Mesh("extreme_flame_" + i, power.extreme_effect, false);
		power.spark_particle = new GameObject[8];
		for(int i = 0; i < 8; i++) power.spark_particle[i] = Particles("power_spark_" + i, player);
		// extreme_blast_charge plays once and extreme_blast_loop repeats.
		Clips(Node("T1ony_V3_bindpose_2", player), "extreme_blast_charge extreme_blast_loop~");

		Shoot_Bullet shoot = player.AddComponent<Shoot_Bullet>();
		shoot.bullet_pool_parent = Node("bullet_pool", null, V(0, -3000, 0)).transform;
		// Thirty bullets are parked at y -3000, each a radius-5 trigger tagged bullet. With 12
		// units between centres and a diameter of 10, the parked bullets never touch.
		for(int i = 0; i < 30; i++) Solid(Node("bullet_" + i, shoot.bullet_pool_parent.gameObject, V(i * 12, 0, 0)), 5, "bullet", true);
		shoot.right_hand = Node("hand_R", player, V(3, 1, 3)).transform;
		shoot.left_hand = Node("hand_L", player, V(-3, 1, 3)).transform;
		shoot.lockon_GUI = Mesh("lock_on");
		shoot.lockon_GUI.SetActive(false);
		shoot.lock_range = 200;
		shoot.shooting_rate = 0.1f;
		// 1 << 8 = 256 selects only EnemyLayer, which holds the Foe enemies, the cannon parts and
		// the mines.
		shoot.mask = 1 << EnemyLayer;

		player.AddComponent<CheckGround>();
		Change_skin skin = player.AddComponent<Change_skin>();
		skin.smrenderer = Node<SkinnedMeshRenderer>("body", tony);
		skin.eyeL = new MeshRenderer[3];
		skin.eyeR = new MeshRenderer[3];
		// Three eye renderers per side are made under the eyes node, all visible.
		for(int i = 0; i < 3; i++)
		{
			skin.eyeL[i] = Mesh("eye_L_" + i, move.eyes).GetComponent<MeshRenderer>();
			skin.eyeR[i] = Mesh("eye_R_" + i, move.eyes).GetComponent<MeshRenderer>();
		}
		// Six skin textures are added, the same number as the six skin panels that Upgrade builds.
		for(int i = 0; i < 6; i++) skin.skins.Add(Blank("skin_" + i));
	}

	/// <summary>The start screen on the conveyor and the six menu objects, in front of the camera.</summary>
	static void Title(CameraMove camera)
	{
		TitleScreen title = Node<TitleScreen>("title");
		title.cam_script = camera;
		title.Start_section = Node("conveyor", title.gameObject);
		// coveyor_time lasts 5 s and warning 2 s.
		Clips(title.Start_section, "coveyor_time:5 warning:2");
		// The start screen is a visible mesh with a solid sphere of radius 6.
		GameObject start = Solid(Mesh("start_screen", null), 6);
		start.transform.position = V(0, -2, -95);
		title.start_screen = start.transform;
		title.start_screen_mesh_render = start.GetComponent<MeshRenderer>();
		title.start_screen_textures = new Texture[] { Blank("recycle"), Blank("can_esc"), Blank("incinerate"), Blank("escape") };
		Transform[] menu = new Transform[6];
		string[] names = { "shop_screen", "option_screen", "stats_screen", "upgrade_screen", "ink_logo", "friend_plate" };
		// x = -45 + 15i, plus 15 when i > 2, gives -45, -30, -15, 15, 30 and 45. This leaves x = 0
		// free in front of the camera. Each screen is a solid sphere of radius 5.
		for(int i = 0; i < names.Length; i++) menu[i] = Solid(Node(names[i], null, V(-45 + 15 * i + (i > 2 ? 15 : 0), 5, -90)), 5).transform;
		// The fields follow the names array by index, so menu[0], named shop_screen, fills
		// score_screen.
		title.score_screen = menu[0];
		title.option_screen = menu[1];
		title.stats_screen = menu[2];
		title.upgrade_screen = menu[3];
		title.ink_logo = menu[4];
		title.friend_plate = menu[5];
	}

	/// <summary>
	/// Six pooled sections, 65 units apart: a turn section turns 4.4 degrees while it passes, the heading
	/// that the player and the spawner turn to. StartPoint, the spawn trigger and EndPoint are thin boxes
	/// across the tunnel, 25 units before the section and 20 past its end, so its circuits and power-up
	/// pass the camera before the section is retired.
	/// </summary>
	static void Track()
	{
		Circuit_Spawn circuits = Node<Circuit_Spawn>("Circuit_Spawn");
		// The circuit pool is parked at x -3000.
		circuits.cricuit_pool_parent = Node("circuit_pool", null, V(-3000, 0, 0)).transform;
		for(int i = 0; i < 45; i++)
		{
			// There are 45 circuits, 6 units apart along x. Each is a trigger of radius 2.5 tagged
			// circuit, with a 1 s non-looping circuit clip and a Chipboard mesh under a child.
			GameObject c = Solid(Node("circuit_" + i, circuits.cricuit_pool_parent.gameObject, V(i * 6, 0, 0)), 2.5f, "circuit", true);
			Clips(c, "circuit");
			Mesh("Chipboard", Node("circuit_prefab", c));
		}
		circuits.spark_particle = Particles("circuit_spark");
		circuits.green = Blank();
		circuits.red = Blank();

		Power_Up_Spawn powers = Node<Power_Up_Spawn>("Power_Up_Spawn");
		for(int i = 0; i < 6; i++)
		{
			// The loop casts 0 to 5 to pu_info, making one power-up per value. Each is named from
			// the enum value and parked at (500, 500, -1000) as an untagged trigger of radius 3.
			pu_info kind = (pu_info)i;
			GameObject item = Solid(Node("power_up_" + kind, null, V(500, 500, -1000)), 3, null, true);
			Power_Up_item script = item.AddComponent<Power_Up_item>();
			script.power_up_type = kind;
			script.spark_particle = new GameObject[] { Particles("spark_a", item), Particles("spark_b", item) };
			powers.powerups.Add(item);
		}

		SectionSpawn spawn = Node<SectionSpawn>("SectionSpawn");
		spawn.startsectionend = Node("start_section_end", null, V(0, 0, 28));
		// Names combine the type and index, for example Level_Section_left_1.
		SectionType[] types = { SectionType.stright, SectionType.left, SectionType.stright, SectionType.right, SectionType.stright, SectionType.stright };
		for(int i = 0; i < types.Length; i++)
		{
			spawn.poolsects.Add(Section("Level_Section_" + types[i] + "_" + i, types[i], spawn));
		}
	}

	/// <summary>A thin box trigger, wider and taller than the steering bounds and a turned section's drift.</summary>
	static GameObject Gate(GameObject go)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The box is 100 wide in x, 40 tall in y and 4 deep in z.
		box.size = V(100, 40, 4);
		box.isTrigger = true;
		return go;
	}

	static GameObject Section(string name, SectionType type, SectionSpawn spawn)
	{
		// Every section starts parked far off the track at the same point.
		GameObject s = Node(name, null, V(1000, -500, -1356.908f));
		Section_move move = s.AddComponent<Section_move>();
		move.Type = type;
		Node("sectionend", s, V(0, 0, 70));
		StartPoint start = Gate(Node("StartPoint", s, V(0, 0, -25))).AddComponent<StartPoint>();
		start.SS = spawn;
		start.sec = move;
		Gate(Node("EndPoint", s, V(0, 0, 85))).AddComponent<EndPoint>().sec = move;
		Gate(Node("EnemySpawnTrigger", s, V(0, 0, -20))).AddComponent<EnemySpawnTrigger>();
		GameObject one = Node("circuit_group_1", s);
		GameObject two = Node("circuit_group_2", s);
		// Points 0 to 4 go to group 1 and points 5 to 8 to group 2. x cycles through -10, 0 and
		// 10, and z = 5 + 5i. For example, i = 7 lands in group 2 at (0, -10, 40).
		for(int i = 0; i < 9; i++) Node("point_" + i, i < 5 ? one : two, V(10 * (i % 3) - 10, -10, 5 + 5 * i));
		Node("power_up_spwan", s, V(0, -9, 32));
		// The obstacle is on the left at z 15, the flame on the right at z 35, and the fan up-left
		// at z 50. Each is a solid radius-4 sphere with its own tag.
		Solid(Mesh("obstacle", s), 4, "obstacle").transform.localPosition = V(-22, -8, 15);
		Solid(Mesh("flame", s), 4, "flame").transform.localPosition = V(22, -8, 35);
		GameObject fan = Solid(Mesh("fan", s), 4, "fan");
		fan.transform.localPosition = V(-22, 6, 50);
		// The fan is given its section's Section_move and its own renderer.
		Fan script = fan.AddComponent<Fan>();
		script.sm = move;
		script.fan_render = fan.GetComponent<MeshRenderer>();
		return s;
	}
}
