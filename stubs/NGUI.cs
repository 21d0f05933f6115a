// Stand-in for NGUI (widgets and tweens): only the members the game calls.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	float widgetAlpha = 1f;
	int widgetWidth = 100, widgetHeight = 100;

	public float alpha { get => widgetAlpha; set => widgetAlpha = Clamp01 (value); }
	public int depth { get; set; }
	public int width { get => widgetWidth; set => widgetWidth = value; }
	public int height { get => widgetHeight; set => widgetHeight = value; }

	public virtual void MakePixelPerfect () { }

	internal static float Clamp01 (float v) => v < 0f ? 0f : v > 1f ? 1f : v;
}

public class UITexture : UIWidget {
	public Texture mainTexture { get; set; }

	// Sizes the widget to its texture; without a texture the size is unchanged.
	public override void MakePixelPerfect () {
		if (mainTexture != null) {
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}

public class UISprite : UIWidget {
	public string spriteName { get; set; }
}

public class UIProgressBar : MonoBehaviour {
	float barValue;

	public float value { get => barValue; set => barValue = UIWidget.Clamp01 (value); }
}

public class UIScrollView : MonoBehaviour {
	// No scrolled content exists here, so there is no offset to reset.
	public void ResetPosition () { }
}

public class UIDragObject : MonoBehaviour { }

public class UISpriteAnimation : MonoBehaviour { }

// enabled means playing. Unlike NGUI, a freshly added tweener is idle (disabled) until PlayForward
// or PlayReverse is called, so scenes stay deterministic.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;
	bool forward = true;

	protected UITweener () => enabledFlag = false;

	public float tweenFactor { get => factor; set => factor = UIWidget.Clamp01 (value); }

	public void PlayForward () => Play (true);
	public void PlayReverse () => Play (false);

	void Play (bool playForward) {
		forward = playForward;
		enabled = true;
	}

	public void ResetToBeginning () {
		factor = forward ? 0f : 1f;
		Sample (factor);
	}

	void Update () {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = UIWidget.Clamp01 (factor + (forward ? step : -step));
		Sample (factor);
		if (forward ? factor >= 1f : factor <= 0f)
			enabled = false;
	}

	protected abstract void Sample (float f);

	// a*(1-f) + b*f hits a and b exactly at the ends.
	protected static float Lerp (float a, float b, float f) => a * (1f - f) + b * f;
	protected static Vector3 Lerp (Vector3 a, Vector3 b, float f) => new Vector3 (Lerp (a.x, b.x, f), Lerp (a.y, b.y, f), Lerp (a.z, b.z, f));
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample (float f) => transform.localPosition = Lerp (from, to, f);
}

public class TweenRotation : UITweener {
	public Vector3 from, to;

	protected override void Sample (float f) {
		Vector3 e = Lerp (from, to, f);
		transform.localRotation = Quaternion.Euler (e.x, e.y, e.z);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample (float f) => transform.localScale = Lerp (from, to, f);
}

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;

	protected override void Sample (float f) {
		UIWidget widget = GetComponent<UIWidget> ();
		if (widget != null)
			widget.alpha = Lerp (from, to, f);
	}
}
