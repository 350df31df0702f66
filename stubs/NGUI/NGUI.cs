// Stand-in for the NGUI widgets, tweens and event delegates the game uses: each keeps the state
// the game and the player's `look` read (label text, texture, centred page), and tweens play over
// game time while enabled.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget { }

public class UI2DSprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour { }

public class UICamera : MonoBehaviour { }

public class UIWrapContent : MonoBehaviour { }

/// <summary>
/// Centres one child of its object. index is the centred child's place among its siblings less 2,
/// so on the car select grid the printer page is -2 and the gacha page -1. After a drag the child
/// nearest the centre is centred.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public GameObject centeredObject;
	public int index;

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		centeredObject = target.gameObject;
		index = target.GetSiblingIndex() - 2;
		if (target.parent == transform)
			transform.localPosition = new Vector3(-target.localPosition.x, transform.localPosition.y, transform.localPosition.z);
	}

	public void Recenter()
	{
		Transform best = null;
		float bestDistance = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			float d = Mathf.Abs(child.localPosition.x + transform.localPosition.x);
			if (d < bestDistance) { bestDistance = d; best = child; }
		}
		CenterOn(best);
	}

	void OnDragEnd() { Recenter(); }
}

/// <summary>A method to call: a target script and a method name, or a plain callback.</summary>
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] public Callback callback;

	public delegate void Callback();

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public bool Execute()
	{
		if (callback != null) { callback(); return true; }
		if (target != null && !string.IsNullOrEmpty(methodName)) return Engine.Call(target, methodName, null);
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	/// <summary>Adds the callback once; adding the same method again does nothing.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.callback != null && d.callback.Equals(callback)) return d;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>Plays a tween on its target when clicked.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public Direction playDirection = Direction.Forward;

	void OnClick()
	{
		if (!enabled) return;
		foreach (UITweener tw in (tweenTarget ?? gameObject).GetComponents<UITweener>())
		{
			if (playDirection == Direction.Toggle) tw.Toggle();
			else tw.Play(playDirection == Direction.Forward);
		}
	}
}

/// <summary>
/// Moves from `from` to `to` over duration while enabled, on unscaled time as NGUI's tweens do by
/// default, then calls onFinished and stops.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	int direction = 1;

	void Update()
	{
		factor = Mathf.Clamp01(factor + direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f));
		Sample(factor);
		if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}
	public void Toggle() { Play(factor <= 0f); }

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0f : 1f;
		Sample(factor);
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = new Color(w.color.r, w.color.g, w.color.b, Mathf.Lerp(from, to, f));
	}
}
