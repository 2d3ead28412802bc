// Stand-in for the Unity engine's objects (UnityEngine): GameObject, Component, Transform and the scripts'
// base classes. Only what the game's scripts and the other stand-ins call, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		static int lastId;
		internal readonly int id = ++lastId;

		/// <summary>A component's name is its object's name.</summary>
		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && c.gameObject != null ? c.gameObject.name : ownName;
			}
			set
			{
				Component c = this as Component;
				if(c != null && c.gameObject != null) c.gameObject.name = value;
				else ownName = value;
			}
		}

		/// <summary>A destroyed or missing object is false.</summary>
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if(obj) Engine.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Clone(go, position, rotation);
			return original is GameObject ? copy : (Object)copy.GetComponent(original.GetType());
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if(active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach(Component c in components)
			{
				if(type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// Calls the method of that name on every script of this active object; a method without
		/// parameters is called without the value.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if(!activeInHierarchy) return;
			foreach(Component c in components.ToArray())
			{
				if(c is MonoBehaviour) Engine.Call(c, methodName, value);
			}
		}

		/// <summary>The first active object of that name in the scene.</summary>
		public static GameObject Find(string name)
		{
			foreach(GameObject go in Engine.objects)
			{
				if(go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach(GameObject go in Engine.objects)
			{
				if(go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		/// <summary>The copy that Instantiate makes; components with state of their own copy it too.</summary>
		internal virtual Component Copy() { return (Component)ShallowCopy(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, on;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if(isEnabled == value) return;
				isEnabled = value;
				if(gameObject != null) Engine.Refresh(gameObject);
			}
		}

		internal override Component Copy()
		{
			Behaviour b = (Behaviour)base.Copy();
			b.awoken = b.started = b.on = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine at once up to its first yield; it goes on while its object is active.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if(routine == null) return null;
			if(!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName, value, true));
		}
	}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		double resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready { get { return Time.exactTime >= resumeAt; } }

		/// <summary>An exception ends the routine and is logged, as Unity does.</summary>
		internal void Step()
		{
			try
			{
				if(!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch(Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? Time.exactTime + wait.seconds : 0;
		}
	}

	/// <summary>
	/// There is no network here: a request is done at once and its texture is blank.
	/// </summary>
	public sealed class WWW : YieldInstruction
	{
		public WWW(string url) {}
		public Texture2D texture { get { return new Texture2D(); } }
	}
}
