using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the program for a test: the game's and the stand-ins' statics as at a fresh start, its
/// own PlayerPrefs file, a fixed Random seed. It plays through the example's commands; what the scripts
/// print is kept, and an exception they throw fails the test.
/// </summary>
public sealed class Play : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> fresh = Statics();
	readonly StringWriter output = new StringWriter();
	readonly StringWriter errors = new StringWriter();
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	public readonly string Prefs;
	Session session;

	// A broken script can leave its loop spinning (a pool that never refills): the run then fails instead of hanging.
	readonly System.Threading.Timer watchdog = new System.Threading.Timer(_ => Environment.FailFast("a test ran over two minutes: the game is stuck"), null, 120000, -1);

	public Play(string prefs = null)
	{
		foreach(KeyValuePair<FieldInfo, object> f in fresh) f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.seed = 7;
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Console.SetOut(output);
		Console.SetError(errors);
		session = new Session(Prefs);
	}

	static List<KeyValuePair<FieldInfo, object>> Statics()
	{
		List<KeyValuePair<FieldInfo, object>> all = new List<KeyValuePair<FieldInfo, object>>();
		foreach(Assembly a in new[] { typeof(PersistantGameData).Assembly, typeof(UICamera).Assembly })
		{
			foreach(Type t in a.GetTypes())
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if(!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters) all.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null)));
				}
			}
		}
		return all;
	}

	/// <summary>Plays the lines and returns what the last one printed.</summary>
	public string Do(params string[] lines)
	{
		string printed = "";
		foreach(string line in lines) printed = session.Do(line);
		return printed;
	}

	public string Look { get { return Session.Look(); } }
	public string Log { get { return output.ToString(); } }

	/// <summary>The player quits (Unity writes PlayerPrefs then) and starts the program again.</summary>
	public Play Restart()
	{
		Do("quit");
		Dispose();
		return new Play(Prefs);
	}

	/// <summary>
	/// A start with saved data, as a player who has died once has: the defaults of a first launch, the
	/// tutorial off, and the given keys ("key=value").
	/// </summary>
	public static Play Saved(params string[] keys)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		List<string> lines = new List<string> { "FirstLaunch=1", "SaveMeAmount=2", "ShieldAmount=2", "ShieldDuration=1", "DualGunsDuration=1",
			"MagnetDuration=1", "ExtremeDuration=1", "MultiplierDuration=1", "skin0=2", "MusicStatus=1", "SFXStatus=1", "TutorialStatus=0", "secretive=1" };
		lines.AddRange(keys);
		File.WriteAllLines(file, lines);
		return new Play(file);
	}

	/// <summary>From the title: the intro, the lessons of a first run, and the camera stopped at the track.</summary>
	public Play Run()
	{
		Do("wait 1", "tap start_screen", "wait 9");
		if(Tutorial.Reference.play_tut) Do("drag 2 0 0.5", "doubletap");
		Do("wait 1");
		return this;
	}

	/// <summary>Steps frames until the condition holds, at most that many seconds, the finger held down if holding.</summary>
	public bool Until(Func<bool> condition, float seconds, bool holding = false)
	{
		for(float t = 0; t < seconds; t += Engine.frameTime)
		{
			if(condition()) return true;
			if(holding) Frame(TouchPhase.Stationary);
			else Engine.Step();
		}
		return condition();
	}

	/// <summary>Until, with the player's health kept up, so that no death's save-me slows the run.</summary>
	public bool UntilAlive(Func<bool> condition, float seconds)
	{
		return Until(() => { Player_Health.Reference.health = 2; return condition(); }, seconds);
	}

	/// <summary>Moves the player by dx, dy (at sensitivity 1) with a drag of a few frames, too short to shoot.</summary>
	public void Steer(float dx, float dy)
	{
		Transform player = CharacterMovement.Reference.transform;
		Vector3 target = player.position + new Vector3(dx, dy, 0);
		for(int i = 0; i < 6 && Vector3.Distance(player.position, target) > 0.05f; i++)
		{
			Frame(TouchPhase.Moved, (target.x - player.position.x) * 10, (target.y - player.position.y) * 10);
		}
		Frame(TouchPhase.Ended);
	}

	/// <summary>Steers the player's hand in line with a target, and holds there.</summary>
	public void Aim(Vector3 target)
	{
		Vector3 hand = Shoot_Bullet.Reference.right_hand.position;
		Steer(target.x - hand.x, target.y - hand.y);
	}

	/// <summary>One frame with a finger on the screen, moved by dx, dy: what a drag does each frame.</summary>
	public void Frame(TouchPhase phase, float dx = 0, float dy = 0)
	{
		Input.SetFrame(new Touch { phase = phase, deltaPosition = new Vector2(dx, dy), position = new Vector2(Screen.width / 2, Screen.height / 2) }, null);
		Engine.Step();
	}

	/// <summary>Two hits on the left lane's obstacles, then the save-me pointer held until the results.</summary>
	public Play Die()
	{
		Do("drag -8 0 5", "tap sm_mitter 5", "wait 3");
		return this;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public void Dispose()
	{
		watchdog.Dispose();
		Console.SetOut(stdout);
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
	}
}
