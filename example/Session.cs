// The example's host: it does Unity's part for the game's scripts. It registers the scenes, starts the
// first one, steps frames at 30 a second and turns typed lines into what a player does on the phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Session
{
	/// <summary>Starts the program: the first scene, with saved preferences from that file.</summary>
	public Session(string prefsFile)
	{
		Scenes.Register();
		Engine.Boot("opening", prefsFile);
	}

	public bool Running { get { return !Engine.quit; } }

	/// <summary>
	/// wait S | tap NAME [S] | drag DX DY S | doubletap | back | look | quit. Returns what it prints.
	/// </summary>
	public string Do(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) return "";
		switch(w[0])
		{
		case "wait":
			Frames(Seconds(w, 1), null);
			return "";
		case "tap":
			return w.Length > 1 ? Tap(w[1], Seconds(w, 2)) : "tap what?\n";
		case "drag":
			if(w.Length < 4) return "drag DX DY SECONDS\n";
			Drag(Number(w[1]), Number(w[2]), Seconds(w, 3));
			return "";
		case "doubletap":
			for(int i = 0; i < 2; i++)
			{
				Frames(1, Finger(TouchPhase.Began, default(Vector2)));
				Frames(1, Finger(TouchPhase.Ended, default(Vector2)));
			}
			return "";
		case "back":
			Input.SetFrame(null, "escape");
			Engine.Step();
			return "";
		case "look":
			return Look();
		case "quit":
			Application.Quit();
			return "";
		}
		return "commands: wait S, tap NAME [S], drag DX DY S, doubletap, back, look, quit\n";
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static int Seconds(string[] w, int i) { return w.Length > i ? (int)Math.Round(Number(w[i]) / Engine.frameTime) : 0; }

	static void Frames(int count, Touch? finger)
	{
		for(int i = 0; i < count && !Engine.quit; i++)
		{
			Input.SetFrame(finger, null);
			Engine.Step();
		}
	}

	static Touch Finger(TouchPhase phase, Vector2 delta, Vector2? at = null)
	{
		return new Touch { phase = phase, deltaPosition = delta, position = at ?? new Vector2(Screen.width / 2, Screen.height / 2) };
	}

	/// <summary>A finger held down and moved so many pixels each frame: steering, and shooting while held.</summary>
	static void Drag(float dx, float dy, int frames)
	{
		Frames(1, Finger(TouchPhase.Began, default(Vector2)));
		Frames(frames, Finger(dx == 0 && dy == 0 ? TouchPhase.Stationary : TouchPhase.Moved, new Vector2(dx, dy)));
		Frames(1, Finger(TouchPhase.Ended, default(Vector2)));
	}

	/// <summary>
	/// A widget gets NGUI's OnPress and OnClick; a 3D object a touch at its point on the screen. Held
	/// for so many frames between press and release.
	/// </summary>
	static string Tap(string name, int hold)
	{
		GameObject go = GameObject.Find(name);
		if(go == null) return "no " + name + " on the screen\n";
		if(Scenes.IsWidget(go))
		{
			UICamera.Notify(go, "OnPress", true);
			Frames(hold, null);
			UICamera.Notify(go, "OnPress", false);
			UICamera.Notify(go, "OnClick", null);
			Frames(1, null);
			return "";
		}
		Vector2 at = Camera.main.WorldToScreenPoint(go.transform.position);
		Frames(1, Finger(TouchPhase.Began, default(Vector2), at));
		Frames(hold, Finger(TouchPhase.Stationary, default(Vector2), at));
		Frames(1, Finger(TouchPhase.Ended, default(Vector2), at));
		return "";
	}

	/// <summary>The scene, then each active panel with its active labels.</summary>
	public static string Look()
	{
		StringBuilder screen = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach(GameObject panel in Scenes.Panels())
		{
			screen.Append("[" + panel.name + "]\n");
			foreach(UILabel label in Labels(panel.transform))
			{
				screen.Append("  " + label.name + ": " + label.text + "\n");
			}
		}
		return screen.ToString();
	}

	static IEnumerable<UILabel> Labels(Transform t)
	{
		foreach(Transform child in t)
		{
			if(!child.gameObject.activeSelf) continue;
			UILabel label = child.GetComponent<UILabel>();
			if(label != null) yield return label;
			foreach(UILabel inner in Labels(child)) yield return inner;
		}
	}
}
