// The engine's part (the host that Unity would be): what the game's scene and prefab files hold.
// One prefab per GameManager.GameState, built inactive so that nothing runs on it; MenuManager
// opens a menu by cloning its prefab. Each menu holds one child per field its code uses, named
// after the field and carrying the components the code asks of it; Wire then fills every field
// of the game's components from the child of that name.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Prefabs
{
	static readonly Type Tex = typeof(UITexture), Box = typeof(BoxCollider), Drag = typeof(UIDragObject),
		TP = typeof(TweenPosition), TR = typeof(TweenRotation), TS = typeof(TweenScale), TA = typeof(TweenAlpha),
		Bar = typeof(UIProgressBar), PE = typeof(ParticleEmitter), Scroll = typeof(UIScrollView);
	// A bath tool: a button image that is pressed, wobbles and is dragged.
	static readonly Type[] Tool = { Tex, Box, TR, Drag };

	public static GameObject[] Build()
	{
		var p = new GameObject[Enum.GetValues(typeof(GameManager.GameState)).Length];
		p[(int)GameManager.GameState.MainMenu] = MainMenu();
		p[(int)GameManager.GameState.LevelSelection] = With<LevelSelection>("character_image");
		p[(int)GameManager.GameState.FairySelectionPopup] = FairySelection();
		p[(int)GameManager.GameState.BathScene] = Bath();
		p[(int)GameManager.GameState.SpaScene] = Spa();
		p[(int)GameManager.GameState.MakeUpScene] = Makeup();
		p[(int)GameManager.GameState.DressUpScene] = DressUp();
		p[(int)GameManager.GameState.StorePopup] = Menu<StorePopUp>();
		p[(int)GameManager.GameState.FeedBackPopup] = With<FeedBackPopUp>("transparentBg");
		p[(int)GameManager.GameState.ExitPopup] = With<ExitPopUp>("transparentBg");
		p[(int)GameManager.GameState.PrivacyPolicy] = With<PrivacyPolicyScene>("transparentBg");
		return p;
	}

	// A menu with one image.
	static GameObject With<T>(string image) where T : BaseMenu
	{
		var m = Menu<T>();
		C(m, image, Tex);
		return Wire(m);
	}

	static GameObject MainMenu()
	{
		var m = Menu<MainMenuScene>();
		C(m, "moreFunImage", Tex);
		var buttons = new[] { C(m, "playButton", Box), C(m, "moreFunButton", Box), C(m, "feedbackButton", Box) };
		var page = Off(Slide(C(m, "privacyPolicy", Tex, TP), -800, 0));
		C(page, "privacyURL", Box).AddComponent<PrivacyURL>();
		C(m, "privacyButton", Box).AddComponent<PrivacyPolicyController>().btn_disable = buttons;
		return Wire(m);
	}

	static GameObject FairySelection()
	{
		var m = Menu<FairySelectionPopup>();
		Slots(m, "gridCharacter", C(m, "characterGrid"), "Fairy-1", "Fairy-2", "Fairy-3");
		return Wire(m);
	}

	static GameObject Bath()
	{
		var m = Menu<BathScene>();
		Fairy(m, "fairyWings", "fairyBody", "fairyHairs");
		Slide(C(m, "progressBar", Bar, TP), -500, -330);
		C(m, "help", TP);
		C(m, "waterDrop", PE);
		C(m, "shampooFoam", Tex).GetComponent<UITexture>().alpha = 0;
		var shower = Disabled(C(m, "shower", Tool));
		C(m, "soap", Tool);
		C(m, "towel", Tool);
		var shampoo = C(m, "shampoo", Tool);
		var s = shampoo.AddComponent<ShampooController>();
		s.shampooButton = shampoo.GetComponent<UITexture>();
		s.showerButton = shower.GetComponent<UITexture>();
		return Wire(m);
	}

	static GameObject Spa()
	{
		var m = Menu<SpaScene>();
		Fairy(m, "wings", "fairy", "hairs");
		C(m, "gridBackground", TP);
		C(m, "maskButton", Box, TR);
		C(m, "maskEffect", Tex).GetComponent<UITexture>().alpha = 0;
		Slide(C(m, "mask", Tex, TP, Box, Drag), -600, 0).AddComponent<MaskController>();
		Disabled(C(m, "fruitMaskButton", Box, TR));
		var steamer = Disabled(C(m, "steamerButton", Box, TR));
		var fruit = Slide(C(m, "fruitMask", Tex, TP, TP, Box, Drag), -600, 0, 120);
		var eye = fruit.AddComponent<EyeFruitMask>();
		eye.eyeFruitMask = fruit;
		eye.streamerButton = steamer;
		Slide(C(m, "streamer", Tex, TP, TR, Box), -600, 0);
		C(m, "steamParticle", PE);
		var drops = C(m, "waterDrop", Tex, TA).GetComponent<TweenAlpha>();
		drops.from = drops.GetComponent<UITexture>().alpha = 0;
		drops.to = 1;
		Disabled(C(m, "towelButton", Box, TR));
		Slide(C(m, "towel", Tex, TP), -600, 0);
		Slide(C(m, "progressBar", Bar, TP), -500, -330);
		foreach (var help in new[] { "help", "steamerHelp", "maskHelp" })
			Off(C(m, help));
		return Wire(m);
	}

	static GameObject Makeup()
	{
		var m = Menu<MakeupScene>();
		Fairy(m, "fairyWings", "fairyBody", "fairyHairs");
		C(m, "LipsCollider", Box);
		Categories(m, "hairs", "blushon", "eyeMakeup", "lipStick");
		foreach (var look in new[] { "hairs", "eyes", "blushon", "lips" })
			C(m, look, Tex);
		foreach (var particles in new[] { "leftEyeParticles", "rightEyeParticles", "lipsParticles" })
			C(m, particles, PE);
		Slide(C(m, "progressBar", Bar, TP), -500, -330);
		var next = Off(C(m, "nextButton", Box));
		var brush = Off(C(m, "blushOnBrush", Tex, TS, TR, Box, Drag)).AddComponent<BlushOnController>();
		brush.objToNotify = m;
		var lipStick = Off(C(m, "lipStick", Tex, TR, TS, Box, Drag)).AddComponent<LipStickController>();
		lipStick.objToNotify = m;
		lipStick.fairyLips = m.transform.Find("lips").GetComponent<UITexture>();
		lipStick.nextButton = next;
		return Wire(m);
	}

	static GameObject DressUp()
	{
		var m = Menu<DressUpScene>();
		Fairy(m, "fairyWings", "fairyBody", "fairyHairs");
		string[] items = { "bracelet", "dress", "nacklace", "shoes", "tiara", "wand" };
		Categories(m, items);
		foreach (var item in items)
			C(m, item, Tex);
		foreach (var particles in new[] { "wandParticles", "braceletParticles", "dressParticles", "tiaraParticles" })
			C(m, particles, PE);
		Off(C(m, "nextButton", Box));
		return Wire(m);
	}

	// The fairy's art (body, hair, wings, and the blink that shows now and then) and the
	// collider named Fairy that the drag tools meet.
	static void Fairy(GameObject m, params string[] art)
	{
		foreach (var name in art)
			C(m, name, Tex);
		Off(C(m, "blink", Tex));
		C(m, "Fairy", Box);
	}

	// Per category: its sliding background, its button, and its grid of slots "1".."9" (with a
	// TweenPosition) inside a scroll view, e.g. hairsBackgroundTween, hairsButton, hairsGrid, gridHairs.
	static void Categories(GameObject m, params string[] names)
	{
		foreach (var n in names)
		{
			Slide(C(m, n + "BackgroundTween", Tex, TP), -400, 0);
			C(m, n + "Button", Box);
			var grid = C(C(m, n + "ScrollView", Scroll), n + "Grid", TP);
			Slots(m, "grid" + char.ToUpper(n[0]) + n.Substring(1), grid, Enumerable.Range(1, 9).Select(i => i.ToString()).ToArray());
		}
	}

	// Grid slots, each a button with its item's lock state and lock image, handed to the menu's array field.
	static void Slots(GameObject m, string field, GameObject grid, params string[] names)
	{
		var slots = names.Select(n => C(grid, n, Tex, Box, typeof(LockUnlockItems))).ToArray();
		foreach (var slot in slots)
			slot.GetComponent<LockUnlockItems>().lockIcon = C(slot, "lock", Tex);
		m.GetComponent<BaseMenu>().GetType().GetField(field).SetValue(m.GetComponent<BaseMenu>(), slots);
	}

	// A menu's root, inactive before its component is added so no Awake or Start runs on a prefab.
	static GameObject Menu<T>() where T : BaseMenu
	{
		var m = new GameObject(typeof(T).Name);
		m.SetActive(false);
		m.AddComponent<T>();
		return m;
	}

	// A child with its components; tweens and emitters start off (the code starts them), as in the game's scenes.
	static GameObject C(GameObject parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		foreach (var type in components)
		{
			var c = go.AddComponent(type);
			if (c is UITweener tween)
				tween.enabled = false;
			if (c is ParticleEmitter emitter)
				emitter.emit = false;
		}
		return go;
	}

	static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A button that a later step unlocks: not clickable or draggable yet.
	static GameObject Disabled(GameObject go)
	{
		go.GetComponent<BoxCollider>().enabled = false;
		var drag = go.GetComponent<UIDragObject>();
		if (drag != null)
			drag.enabled = false;
		return go;
	}

	// Rests the object at y = ys[0]; its n-th TweenPosition slides it from ys[n] to ys[n + 1].
	static GameObject Slide(GameObject go, params float[] ys)
	{
		var tweens = go.GetComponents<TweenPosition>();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].from = new Vector3(0, ys[i], 0);
			tweens[i].to = new Vector3(0, ys[i + 1], 0);
		}
		go.transform.localPosition = new Vector3(0, ys[0], 0);
		return go;
	}

	// Fills each unset GameObject or component field of the game's components in the menu from
	// the menu's object of the same name (exact case first); returns the menu.
	static GameObject Wire(GameObject m)
	{
		var game = typeof(BaseMenu).Assembly;
		foreach (var c in Player.Tree(m).SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(c => c.GetType().Assembly == game))
			foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				bool isObject = f.FieldType == typeof(GameObject), isComponent = typeof(Component).IsAssignableFrom(f.FieldType);
				if (!(isObject || isComponent) || f.GetValue(c) != null)
					continue;
				var go = Player.FindIn(m, f.Name, false);
				if (go != null)
					f.SetValue(c, isObject ? go : go.GetComponents<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType));
			}
		return m;
	}
}
