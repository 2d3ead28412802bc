// Stand-in for the Unity engine's components (UnityEngine). No rendering, sound or particles: those keep
// their state only. Animation clips move nothing; they keep time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Shader : Object {}
	public class AudioClip : Object {}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) {}

		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;

		/// <summary>One material per renderer, made on first use when the scene gave none.</summary>
		public Material material
		{
			get { return own ?? (own = new Material(null)); }
			set { own = value; }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}
	}

	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}

	/// <summary>A collider is a sphere about its object's world position, but for a box trigger.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider {}

	/// <summary>A box about its object's position, in its object's turned frame: it meets spheres only.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach(GameObject go in Engine.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if(c != null && go.tag == "MainCamera" && go.activeInHierarchy && c.enabled) return c;
				}
				return null;
			}
		}

		float TanHalf { get { return (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (2 * position.x / Screen.width - 1) * TanHalf * Aspect;
			float y = (2 * position.y / Screen.height - 1) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		/// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = l.x / l.z / TanHalf / Aspect;
			float y = l.y / l.z / TanHalf;
			return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, l.z);
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;
		public WrapMode wrapMode;
		public bool enabled;
	}

	/// <summary>
	/// Clips are given by the scene. Play starts a clip and stops the others; one already playing is
	/// not rewound. Once and Default clips stop at their end; the others go on.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, length = clip.length, wrapMode = clip.wrapMode });
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if(state == null) return false;
			foreach(AnimationState s in states)
			{
				if(s != state) Halt(s);
			}
			if(!state.enabled)
			{
				state.enabled = true;
				state.time = 0;
			}
			return true;
		}

		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		public void Stop() { states.ForEach(Halt); }

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if(state != null) Halt(state);
		}

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		internal void Advance(float deltaTime)
		{
			foreach(AnimationState s in states)
			{
				if(!s.enabled) continue;
				s.time += deltaTime * s.speed;
				if((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && s.time >= s.length) Halt(s);
			}
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = states.ConvertAll(s => new AnimationState { name = s.name, speed = s.speed, length = s.length, wrapMode = s.wrapMode });
			return a;
		}
	}
}
