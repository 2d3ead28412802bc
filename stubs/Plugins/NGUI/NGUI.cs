// Stand-in for NGUI, the menus' UI library: the widgets keep their state (nothing is drawn), the tweens
// really move and scale their object over their time, and UICamera sends a touch's OnPress and
// OnClick to the widget that the host names. Only what the game's scripts and the host call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UIAtlas : MonoBehaviour {}

/// <summary>Keeps a widget at a place relative to the screen; relativeOffset is a field, changed in place.</summary>
public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}

/// <summary>Runs from the first frame after it begins to its duration; a new Begin restarts it.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;

	protected abstract void Apply(float factor);

	protected void Restart(float seconds)
	{
		duration = seconds;
		factor = 0;
		enabled = true;
	}

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		Apply(factor);
		if(factor >= 1f) enabled = false;
	}

	protected static T Get<T>(GameObject go) where T : UITweener, new()
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Get<TweenPosition>(go);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Restart(duration);
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float factor) { transform.localScale = from + (to - from) * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Get<TweenScale>(go);
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.Restart(duration);
		return tween;
	}
}

/// <summary>NGUI's event camera: sends a touch's messages to the widget that the host names.</summary>
public class UICamera : MonoBehaviour
{
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if(go) go.SendMessage(funcName, obj);
	}
}

/// <summary>Calls a method by name on its target (its own object if none) when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target ? target : gameObject).SendMessage(functionName, gameObject);
	}
}
