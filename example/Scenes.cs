// The example's scenes. Unity loads each from its scene file; here each is a short list of objects with
// the components, tags, colliders, clips and wiring that the scripts look up, placed so the scripts' own
// numbers work. Art is a blank placeholder. Nothing here decides a game rule.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	const int EnemyLayer = 8;
	static GameObject ui;
	/// <summary>The Kindle build (--kindle): the main scene's Kindle_checker says so, and Amazon's store sells.</summary>
	public static bool kindle;

	public static void Register()
	{
		Engine.RegisterScene("opening", Opening);
		Engine.RegisterScene("circuit_chaser", MainScene);
		Engine.RegisterScene("upgrade", Upgrade);
		Engine.RegisterScene("option", Option);
		Engine.RegisterScene("stats", Stats);
		Engine.RegisterScene("facebook", FriendsPage);
		Engine.RegisterScene("credit", () => Menu("credit"));
		Engine.RegisterScene("buy_circuits", () => Menu("buy_circuits"));
	}

	/// <summary>The NGUI widgets are the objects under the scene's UI root.</summary>
	public static bool IsWidget(GameObject go)
	{
		for(Transform t = go.transform; t != null; t = t.parent)
		{
			if(t.name == "UI Root") return true;
		}
		return false;
	}

	/// <summary>The UI root's active children.</summary>
	public static IEnumerable<GameObject> Panels()
	{
		GameObject root = GameObject.Find("UI Root");
		if(root == null) yield break;
		foreach(Transform t in root.transform)
		{
			if(t.gameObject.activeSelf) yield return t.gameObject;
		}
	}

	// ---------------------------------------------------------------- helpers

	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	static GameObject Node(string name, GameObject parent = null, Vector3 at = default(Vector3), bool active = true)
	{
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		go.SetActive(active);
		return go;
	}

	static T Node<T>(string name, GameObject parent = null, Vector3 at = default(Vector3), bool active = true) where T : Component, new()
	{
		return Node(name, parent, at, active).AddComponent<T>();
	}

	static GameObject Solid(GameObject go, float radius, string tag = null, bool trigger = false, int layer = 0)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		if(tag != null) go.tag = tag;
		go.layer = layer;
		return go;
	}

	/// <summary>Clips as "name" (1 s), "name:seconds", a trailing ~ for a looping clip.</summary>
	static Animation Clips(GameObject go, string clips)
	{
		Animation a = go.AddComponent<Animation>();
		foreach(string clip in clips.Split(' '))
		{
			string[] p = clip.TrimEnd('~').Split(':');
			AnimationClip c = new AnimationClip { length = p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 1f };
			c.wrapMode = clip.EndsWith("~") ? WrapMode.Loop : WrapMode.Default;
			a.AddClip(c, p[0]);
		}
		return a;
	}

	/// <summary>A prefab lies in an inactive holder, out of the scene as Unity keeps one; its copies are active.</summary>
	static GameObject Prefab(string name)
	{
		return Node(name, Node("prefabs", null, V(0, -5000, 0), false));
	}

	static Texture Blank(string name) { return new Texture { name = name }; }
	static Material Blank() { return new Material(null); }
	static GameObject Particles(string name, GameObject parent = null) { return Node<ParticleSystem>(name, parent).gameObject; }
	static GameObject Mesh(string name, GameObject parent = null, bool shown = true)
	{
		MeshRenderer m = Node<MeshRenderer>(name, parent);
		m.enabled = shown;
		return m.gameObject;
	}

	static GameObject Panel(string name, bool active = true) { return Node(name, ui, default(Vector3), active); }

	static UILabel Label(GameObject parent, string name, string text = "", bool active = true)
	{
		UILabel label = Node<UILabel>(name, parent, default(Vector3), active);
		label.text = text;
		return label;
	}

	/// <summary>A widget with its caption, and the script it is clicked through.</summary>
	static T Button<T>(GameObject parent, string name, string caption, bool active = true) where T : Component, new()
	{
		return Label(parent, name, caption, active).gameObject.AddComponent<T>();
	}

	static In_Game_Buttons Button(GameObject parent, string name, string caption, button_type type)
	{
		In_Game_Buttons b = Button<In_Game_Buttons>(parent, name, caption);
		b.mytype = type;
		return b;
	}

	static AudioSource[] Sources(GameObject go, int count)
	{
		AudioSource[] sources = new AudioSource[count];
		for(int i = 0; i < count; i++) sources[i] = go.AddComponent<AudioSource>();
		return sources;
	}

	/// <summary>Every scene's sound hub, and the loading of saved data when the scene starts.</summary>
	static void Common()
	{
		GameObject go = Node("Music_SFX");
		Music_SFX m = go.AddComponent<Music_SFX>();
		m.as_bgm = go.AddComponent<AudioSource>();
		m.as_enemy = Sources(go, 9);
		m.as_player = Sources(go, 10);
		m.as_menu = Sources(go, 12);
		Node<Gui_load_data>("Gui_load_data");
		Node<GoogleAnalytics>("GoogleAnalytics");
		ui = Node("UI Root", null, V(0, 5000, 0));
	}

	static loader Loader(GameObject parent, string name, bool active)
	{
		loader l = Node<loader>(name, parent, default(Vector3), active);
		l.sprite_script = l.gameObject.AddComponent<UISprite>();
		l.sprite_script.spriteName = "1";
		return l;
	}

	static void BackButton(GameObject parent)
	{
		Back_button back = Button<Back_button>(parent, "back_button", "Back");
		back.loader_obj = Loader(parent, "loader", false).gameObject;
	}

	static void CurrencyBar(GameObject parent)
	{
		Top_right_bar bar = Button<Top_right_bar>(parent, "currency_bar", "");
		bar.save_me = Label(bar.gameObject, "save_mes_owned");
		bar.circuit = Label(bar.gameObject, "circuits_owned");
	}

	// ---------------------------------------------------------------- scenes

	static void Opening()
	{
		Node<Opening>("Opening").loadTexture = Blank("load");
	}

	/// <summary>The credit and the circuit shop hold what the scripts put there.</summary>
	static void Menu(string name)
	{
		Common();
		GameObject page = Panel(name);
		CurrencyBar(page);
		BackButton(page);
	}
}
