/*
 * Exercises several game controllers one at a time with xUnit. Each test builds a small Unity
 * object graph with the Make, Add, Sound and Hand helpers. It then fires Unity message names at
 * the controller with SendMessage, advances simulated time with Host.Run or Host.Frame, and
 * asserts on the components it wired in. Controllers that call back into obj_for_callback reach
 * Rec, which turns each callback into a prefixed string so tests can check order and count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = MouthEffectController.TriggerState;

public class ToolTests : GameTest
{
	/// <summary>
	/// Each handler appends its prefix and the argument, or the object's name, to got, so
	/// assertions can compare exact strings such as "Tools dryerTool".
	/// </summary>
	class Rec : MonoBehaviour
	{
		public List<string> got = new();
		void DryerCallBack(string s) => got.Add("Dryer " + s);
		void ToolsCallback(GameObject g) => got.Add("Tools " + g.name);
		void ScissorCallBack(GameObject g) => got.Add("Scissor " + g.name);
	}

	readonly Rec rec;

	/// <summary>
	/// xUnit builds a new test-class instance per test, so every test starts with its own empty
	/// rec.got.
	/// </summary>
	public ToolTests() => rec = Add<Rec>("callback");

	/// <summary>
	/// A null parent leaves the object at the root; components are added in the order given.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, params Type[] comps)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		foreach (Type t in comps)
			go.AddComponent(t);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

	/// <summary>
	/// The clip loops, so isPlaying stays true until a controller stops it, which is what the stop
	/// assertions rely on.
	/// </summary>
	static AudioSource Sound(GameObject go)
	{
		var a = go.AddComponent<AudioSource>();
		a.clip = Resources.Load("Sounds/ButtonClick") as AudioClip;
		a.loop = true;
		return a;
	}

	// A collider whose parent has a sprite.
	static BoxCollider Hand(string name) => Add<BoxCollider>(name, Make(name + "Sprite", null, typeof(UISprite)));

	/// <summary>
	/// Reads the alpha of the UISprite on the collider's parent, the object Hand creates, to see
	/// whether the controller hid or restored the hand.
	/// </summary>
	static float Alpha(Collider c) => c.transform.parent.GetComponent<UISprite>().alpha;

	[Fact]
	public void CartEmitsForOneSecondAfterAClick()
	{
		var fx = Add<ParticleEmitter>("particle");
		fx.emit = false;
		var cart = Add<CartAnimationController>("cart");
		cart.cart_particle = fx.gameObject;
		cart.SendMessage("OnClick");
		// Emission is still on at 0.9 s and off at 1.1 s, which brackets a one-second window after
		// the click.
		Host.Run(0.9f);
		Assert.True(fx.emit);
		Host.Run(0.2f);
		Assert.False(fx.emit);
	}

	[Fact]
	public void CartSwapsTextureAndDepth()
	{
		var cart = Make("cart", null, typeof(UITexture), typeof(CartAnimationController));
		var tex = cart.GetComponent<UITexture>();
		cart.SendMessage("ChangeCart1Texture");
		Assert.Equal("cart/2", tex.mainTexture.name);
		Assert.Equal(1, tex.width);
		cart.SendMessage("ChangeCart2Texture");
		Assert.Equal("cart/1", tex.mainTexture.name);
		cart.SendMessage("ChangedCartDepthForward");
		Assert.Equal(4, tex.depth);
		cart.SendMessage("ChangedCartDepthBack");
		Assert.Equal(10, tex.depth);
	}

	[Fact]
	public void NavWindowReversesOthersPlaysItsOwnAndResets()
	{
		var own = Add<TweenPosition>("own");
		var other = Add<TweenPosition>("other");
		var tool = Add<TweenAlpha>("tool");
		var stick = Add<ParticleEmitter>("stick");
		var bar = Add<UIProgressBar>("bar");
		// Starting these at 1 lets the test tell a reset or reversed value of 0 apart from an
		// untouched one.
		other.tweenFactor = tool.tweenFactor = bar.value = 1;
		Sound(stick.gameObject).Play();
		var nav = Add<NavWindowController>("navButton");
		(nav.activeWindow, nav.deActiveWindow, nav.tools, nav.sticks_particles, nav.pg_Bar) =
			(own.gameObject, new[] { other.gameObject }, new[] { tool.gameObject }, new[] { stick.gameObject }, bar);
		nav.SendMessage("OnClick");
		// The stop, hide and zero effects happen at once, while the tween results are only checked
		// after 1.1 s.
		Assert.False(stick.emit);
		Assert.False(stick.GetComponent<AudioSource>().isPlaying);
		Assert.False(bar.gameObject.activeSelf);
		Assert.Equal(0f, bar.value);
		Assert.Contains("navButton", log.ToString());
		Host.Run(1.1f);
		Assert.Equal(1f, own.tweenFactor);
		Assert.Equal(0f, other.tweenFactor);
		Assert.Equal(0f, tool.tweenFactor);
	}

	/// <summary>
	/// Nesting the dryer under "dryerTool" is what makes the later callback read "Tools dryerTool".
	/// The bar starts hidden, and fill is the step added per stay.
	/// </summary>
	HairDryerController Dryer(Collider hand, GameObject anim, float fill)
	{
		var d = Add<HairDryerController>("dryer", Make("dryerTool"));
		(d.collider_name, d.animationsNames, d.obj_for_callback) = (new[] { hand.gameObject }, new[] { anim }, rec.gameObject);
		d.pg_bar = Add<UIProgressBar>("bar");
		d.pg_bar.gameObject.SetActive(false);
		d.pgBar_fill_value = fill;
		return d;
	}

	[Fact]
	public void DryerStayOnListedColliderFillsBarAndHidesItWhenFull()
	{
		var hand = Hand("rightHand");
		var anim = Make("anim");
		anim.SetActive(false);
		var d = Dryer(hand, anim, 0.25f);
		// Three stays at 0.25 each give 0.75, so the bar is still shown. The fourth stay reaches
		// 1.0 and hides it.
		for (int i = 0; i < 3; i++)
		{
			d.SendMessage("OnTriggerStay", hand);
			Host.Frame(0.02f);
		}
		Assert.Equal(0.75f, d.pg_bar.value);
		Assert.True(d.pg_bar.gameObject.activeSelf);
		Assert.True(anim.activeSelf);
		Assert.Equal(0f, Alpha(hand));
		Assert.Equal("Dryer rightHand", rec.got[0]);
		d.SendMessage("OnTriggerStay", hand);
		Assert.False(d.pg_bar.gameObject.activeSelf);
	}

	[Fact]
	public void DryerIgnoresUnlistedCollider()
	{
		var other = Hand("nose");
		var d = Dryer(Hand("rightHand"), Make("anim"), 0.5f);
		d.SendMessage("OnTriggerStay", other);
		d.SendMessage("OnTriggerExit", other);
		// Even after 6 s, the unlisted collider has filled nothing, left its sprite alpha at 1 and
		// caused no callback.
		Host.Run(6);
		Assert.Equal(0f, d.pg_bar.value);
		Assert.Equal(1f, Alpha(other));
		Assert.Empty(rec.got);
	}

	[Fact]
	public void DryerExitRestoresHandAndCallsBackFiveSecondsLater()
	{
		var hand = Hand("leftHand");
		var anim = Make("anim");
		var d = Dryer(hand, anim, 0.5f);
		d.SendMessage("OnTriggerStay", hand);
		d.SendMessage("OnTriggerExit", hand);
		Assert.Equal(1f, Alpha(hand));
		Assert.False(anim.activeSelf);
		// The tools callback is still missing at 4.9 s after exit and present at 5.1 s, which
		// brackets a five-second delay.
		Host.Run(4.9f);
		Assert.DoesNotContain("Tools dryerTool", rec.got);
		Host.Run(0.2f);
		Assert.Contains("Tools dryerTool", rec.got);
	}

	[Fact]
	public void ScissorCallsBackOnlyOnceAllThreeRegionsAreTouched()
	{
		var tool = Make("scissorTool");
		var anim = tool.AddComponent<UISpriteAnimation>();
		var audio = Sound(tool);
		var s = Add<ScissorController>("scissor", tool);
		var r = new[] { Hand("hairTip"), Hand("topHair"), Hand("bottomHair") };
		(s.collider_name, s.obj_for_callback) = (Array.ConvertAll(r, c => c.gameObject), rec.gameObject);
		// One frame runs before any trigger so the controller has started.
		Host.Frame(0.02f);
		s.SendMessage("OnTriggerEnter", r[0]);
		Assert.True(anim.enabled && audio.isPlaying);
		Assert.Equal(new[] { "Scissor hairTip" }, rec.got);
		s.SendMessage("OnTriggerExit", r[0]);
		Assert.False(anim.enabled || audio.isPlaying);
		s.SendMessage("OnTriggerEnter", r[1]);
		// With only two of the three regions touched, 5.1 s pass with the animation off and no
		// tools callback.
		Host.Run(5.1f);
		Assert.False(anim.enabled);
		Assert.DoesNotContain("Tools scissorTool", rec.got);
		s.SendMessage("OnTriggerEnter", r[2]);
		Host.Frame(0.02f);
		Host.Frame(0.02f);
		// Assert.Single requires exactly one match, so the callback must not repeat across the two
		// frames after the third region.
		Assert.Single(rec.got, "Tools scissorTool");
	}

	(MouthEffectController, UISprite) Mouth(State state, Collider hand)
	{
		// The mouth hangs under "face", and its AudioSource goes on that parent, where the test
		// later looks for it.
		var m = Add<MouthEffectController>("mouth", Make("face"));
		Sound(m.transform.parent.gameObject);
		var lips = Add<UISprite>("lips");
		lips.spriteName = "hair_lip_close";
		(m.lips, m.col_names, m.initialState) = (lips.gameObject, new[] { hand.gameObject }, state);
		return (m, lips);
	}

	[Fact]
	public void MouthOpensOnEnterThenClosesAfterThreeSeconds()
	{
		var hand = Hand("shower");
		var (m, lips) = Mouth(State.onTriggerEnter, hand);
		var audio = m.transform.parent.GetComponent<AudioSource>();
		m.SendMessage("OnTriggerEnter", hand);
		Assert.Equal("hair_lip_open", lips.spriteName);
		Assert.True(audio.isPlaying);
		// The lips are still open at 2.9 s and closed at 3.1 s, which brackets the three-second
		// close.
		Host.Run(2.9f);
		Assert.Equal("hair_lip_open", lips.spriteName);
		Host.Run(0.2f);
		Assert.Equal("hair_lip_close", lips.spriteName);
		m.SendMessage("OnTriggerExit", hand);
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void MouthInStayModeOpensOnlyOnStayAndNeverCloses()
	{
		var hand = Hand("shower");
		var (m, lips) = Mouth(State.onTriggerStay, hand);
		m.SendMessage("OnTriggerEnter", hand);
		// In stay mode, enter leaves the lips closed; only a stay opens them, and no timer closes
		// them.
		Assert.Equal("hair_lip_close", lips.spriteName);
		m.SendMessage("OnTriggerStay", hand);
		Assert.Equal("hair_lip_open", lips.spriteName);
		Host.Run(5);
		Assert.Equal("hair_lip_open", lips.spriteName);
	}

	[Fact]
	public void DestroyAfterRemovesObjectAfterDestroyTime()
	{
		var d = Add<DestroyGameObject>("temp");
		d.destroy_time = 2;
		Host.Run(1.9f);
		Assert.True(d.gameObject != null);
		Host.Run(0.2f);
		// Unity's overloaded == reports a destroyed object as null, so this confirms destruction
		// between 1.9 s and 2.1 s.
		Assert.True(d.gameObject == null);
	}

	[Fact]
	public void RenderQueueSetsFreshCopyEachFrameAndDestroysOld()
	{
		var ren = Add<Renderer>("fx");
		var shared = ren.sharedMaterial = new Material(null) { renderQueue = 3000 };
		ren.gameObject.AddComponent<SetRenderQueue>().renderQueue = 4000;
		// Each frame assigns a new copy at queue 4000 and leaves the original at 3000. The copy
		// from the previous frame is destroyed, which the final null comparison confirms.
		Host.Frame();
		var first = ren.sharedMaterial;
		Assert.NotSame(shared, first);
		Assert.Equal(4000, first.renderQueue);
		Assert.Equal(3000, shared.renderQueue);
		Host.Frame();
		Assert.NotSame(first, ren.sharedMaterial);
		Assert.Equal(4000, ren.sharedMaterial.renderQueue);
		Assert.True(first == null);
	}
}
