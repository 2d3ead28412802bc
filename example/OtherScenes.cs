// The menu scenes: upgrade, option, stats and the friends page.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Common must run first so that Panel has a UI root to parent to.
	/// </summary>
	static void Upgrade()
	{
		Common();
		GameObject page = Panel("upgrade");
		// There is one price per level button; each level costs twice the one before.
		int[] prices = { 500, 1000, 2000, 4000, 8000 };
		// The loop makes one panel per panel_info value, 0 to 5.
		for(int p = 0; p < 6; p++)
		{
			panel_info kind = (panel_info)p;
			Upgrade_panel panel = Node<Upgrade_panel>("upgrade_" + kind, page);
			panel.p_type = kind;
			panel.on_parents = Node("on", panel.gameObject).transform;
			panel.off_parents = Node("off", panel.gameObject).transform;
			panel.buttons_parents = Node("buttons", panel.gameObject).transform;
			// The shield panel gets a count label, a single 250 buy button and a Max label.
			// continue skips the on and off points and the level buttons, so its on and off
			// parents stay empty.
			if(kind == panel_info.shield_num)
			{
				panel.shield_num = Label(panel.gameObject, "shield_count");
				Level_Up_Button buy = Button<Level_Up_Button>(panel.buttons_parents.gameObject, "buy_shield", "Buy a shield 250");
				buy.pu_type = kind;
				buy.myprice = 250;
				Label(panel.buttons_parents.gameObject, "shields_maxed", "Max");
				continue;
			}
			// Every other kind gets five on points, five off points and five level buttons. Button
			// i costs prices[i], so level 1 costs 500 and level 5 costs 8000.
			for(int i = 0; i < 5; i++)
			{
				Node("point_on_" + i, panel.on_parents.gameObject);
				Node("point_off_" + i, panel.off_parents.gameObject);
				Level_Up_Button up = Button<Level_Up_Button>(panel.buttons_parents.gameObject, "level_up_" + kind + "_" + (i + 1), "Level up " + prices[i]);
				up.pu_type = kind;
				up.myprice = prices[i];
			}
			Label(panel.buttons_parents.gameObject, "maxed_" + kind, "Max");
		}
		for(int s = 0; s < 6; s++)
		{
			Skin_Panel panel = Node<Skin_Panel>("skin_" + s, page);
			panel.my_index = s;
			panel.button_parent = Node("buttons", panel.gameObject).transform;
			string[] names = { "buy", "equipped", "equip" };
			// names[b] pairs with acts[b] by index: buy goes with notbought, equipped with equip,
			// and equip with unequip.
			SkinStatus[] acts = { SkinStatus.notbought, SkinStatus.equip, SkinStatus.unequip };
			for(int b = 0; b < 3; b++)
			{
				// Only the buy button's caption differs from its name; it reads Buy 2000.
				Skin_Button button = Button<Skin_Button>(panel.button_parent.gameObject, names[b] + "_skin_" + s, names[b] == "buy" ? "Buy 2000" : names[b]);
				button.my_index = s;
				button.mytype = acts[b];
			}
			panel.tick = Node("tick_" + s, panel.gameObject);
		}
		// The currency bar and the back button are added after all twelve panels.
		CurrencyBar(page);
		BackButton(page);
	}

	/// <summary>Each setting's pair: [0] shown when it is off (or at its bound), [1] when on.</summary>
	static void Option()
	{
		// Common must run first so that Panel has a UI root to parent to.
		Common();
		GameObject page = Panel("option");
		Option_control control = Node<Option_control>("Option_control", page);
		control.music_b = Pair(page, "music", option_buttons.myoption_b.music);
		control.sfx_b = Pair(page, "sfx", option_buttons.myoption_b.sfx);
		control.tut_b = Pair(page, "tutorial", option_buttons.myoption_b.tut);
		control.sen_down = Pair(page, "sensitivity_down", option_buttons.myoption_b.sen_down);
		control.sen_up = Pair(page, "sensitivity_up", option_buttons.myoption_b.sen_up);
		control.sen_label = Label(page, "sensitivity");
		BackButton(page);
	}

	/// <summary>An off/on pair, or a sensitivity pair in the middle state: its _stopped button hidden.</summary>
	static GameObject[] Pair(GameObject page, string name, option_buttons.myoption_b type)
	{
		GameObject[] pair = new GameObject[2];
		// A sensitivity pair gets the suffixes _stopped and "", so sensitivity_up becomes
		// sensitivity_up_stopped and sensitivity_up. Every other pair gets _off and _on.
		string[] looks = name.StartsWith("sensitivity") ? new[] { "_stopped", "" } : new[] { "_off", "_on" };
		for(int i = 0; i < 2; i++)
		{
			// Only the _stopped button starts inactive. Both buttons of a pair share the same
			// mytype.
			option_buttons b = Button<option_buttons>(page, name + looks[i], name + looks[i], looks[i] != "_stopped");
			b.mytype = type;
			pair[i] = b.gameObject;
		}
		return pair;
	}

	static void Stats()
	{
		// Common must run first so that Panel has a UI root to parent to.
		Common();
		GameObject page = Panel("stats");
		Stats_menu menu = Node<Stats_menu>("Stats_menu", page);
		menu.distance_tra = Label(page, "distance_travelled");
		menu.BestDis = Label(page, "best_distance");
		menu.Enemy_kill = Label(page, "enemies_killed");
		menu.Most_Enemy_kill = Label(page, "most_enemies_killed");
		menu.Most_circuit = Label(page, "most_circuits");
		menu.NOP = Label(page, "plays");
		BackButton(page);
		// GameObject.Find only sees active objects, so this lookup must run after BackButton has
		// created the active back_button.
		GameObject back = GameObject.Find("back_button");
		GameObject ask = Panel("reset_question", false);
		Label(ask, "question", "Erase all saved data?");
		// The reset button sits on the page, while yes and no sit on the hidden question panel.
		GameObject reset = Button<Stats_buttons>(page, "reset_button", "Reset").gameObject;
		GameObject yes = Button<Stats_buttons>(ask, "reset_yes", "Yes").gameObject;
		GameObject no = Button<Stats_buttons>(ask, "reset_no", "No").gameObject;
		Stats_buttons.sbutton_type[] kinds = { Stats_buttons.sbutton_type.reset, Stats_buttons.sbutton_type.yes, Stats_buttons.sbutton_type.no };
		GameObject[] buttons = { reset, yes, no };
		// Each button takes its kind by index, and all three share the question panel, the back
		// button and the reset button.
		for(int i = 0; i < 3; i++)
		{
			Stats_buttons b = buttons[i].GetComponent<Stats_buttons>();
			b.sb_info = kinds[i];
			b.message_panel = ask;
			b.back = back;
			b.reset = reset;
		}
	}

	/// <summary>
	/// The sign-in panel with its button, the signed-in panel where the rows are laid out, the offline
	/// panel, and the prefab of a row.
	/// </summary>
	static void FriendsPage()
	{
		// Common must run first so that Panel has a UI root to parent to.
		Common();
		friend_page page = Node<friend_page>("friend_page");
		page.before_login = Panel("before_login", false);
		UIButtonMessage login = Button<UIButtonMessage>(page.before_login, "login_button", "Sign in");
		// UIButtonMessage calls ClickLogin on the friend_page object when the button is clicked.
		login.target = page.gameObject;
		login.functionName = "ClickLogin";
		page.after_login = Panel("after_login", false);
		page.username = Label(page.after_login, "username");
		page.myscore = Label(page.after_login, "my_score");
		page.user_pic = Node<UITexture>("user_pic", page.after_login);
		page.user_pic.material = Blank();
		page.plz_ref = Label(page.after_login, "please_refresh", "Pull to refresh", false).gameObject;
		// The two start points sit 200 units to either side of the panel's centre.
		page.startpoint_1 = Node("startpoint_1", page.after_login, V(-200, 0, 0)).transform;
		page.startpoint_2 = Node("startpoint_2", page.after_login, V(200, 0, 0)).transform;
		page.offline = Panel("offline", false);
		Label(page.offline, "offline_message", "No network");
		GameObject friends = Panel("friends");
		page.circuit_sign = Label(friends, "circuit_sign", "Sign in for 250 circuits").gameObject;
		page.recom_sprite = Node<UISprite>("recommend", friends);
		page.rec = Node<UIAtlas>("atlas", friends);
		page.pic_shad = new Shader();
		// The row prefab sits under an inactive holder at y -5000, with rank, name and score
		// labels and a picture texture.
		page.friendListPerf = Prefab("friend_row");
		Node<UILabel>("rank", page.friendListPerf);
		Node<UILabel>("name", page.friendListPerf);
		Node<UILabel>("score", page.friendListPerf);
		Node<UITexture>("pic", page.friendListPerf);
		// The currency bar and the back button go on the friends panel, not on the page object.
		CurrencyBar(friends);
		BackButton(friends);
	}
}
