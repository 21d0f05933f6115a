// The engine's part (the host that Unity would be): loads the first scene (the game's objects and
// the menu prefabs), runs frames, and turns one command line into what a player's finger would
// do: a button tap, a click, a drag against a collider, the back key, time passing; `look` and
// `state` show what the screen and the game hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	public const string BundleId = "com.cyvarel.fairy.princess";
	public const string DefaultPrefsFile = "player.prefs";
	public const string DefaultAdServer = "http://127.0.0.1:8337/";
	public const int DefaultDragSteps = 125;
	public const string Commands = "tap METHOD [OBJECT], click OBJECT, drag OBJECT COLLIDER [STEPS], key escape, wait SECONDS, look, state, quit";

	static readonly string[] StateFields = { "isClicked", "isPaused", "isShampoo", "isPlayButtonClicked", "adRandomize",
		"selectedFairy", "blushOnName", "lipStickName", "currentState", "previousState" };

	readonly string prefsFile, adServerUrl;
	MenuManager menuManager;

	/// <summary>True once `quit` was given or the game asked to quit (Application.Quit).</summary>
	public bool Finished { get; private set; }

	public Player(string prefsFile = DefaultPrefsFile, string adServerUrl = DefaultAdServer)
	{
		this.prefsFile = prefsFile;
		this.adServerUrl = adServerUrl;
	}

	/// <summary>What loading the first scene does: the game's objects, then frames (the game opens the main menu).</summary>
	public void Boot()
	{
		Host.Reset();
		PlayerPrefs.FilePath = prefsFile;
		Application.bundleIdentifier = BundleId;
		GameObject[] prefabs = Prefabs.Build();
		menuManager = Create<MenuManager>("MenuManager", m => m.menuPrefabs = prefabs);
		Create<GameManager>("GameManager", null);
		Create<SoundManager>("SoundManager", null);
		Create<InAppPurchases>("InAppPurchases", null);
		Create<AdsManager>("AdsManager", ads =>
		{
			ads.enabled = false;
			var conf = ads.gameObject.AddComponent<AdsPlacementConfiguration>();
			conf.adsManager = ads;
			conf.serverURL = adServerUrl;
			conf.bannerSlots = new List<eGameStates> { eGameStates.MAINMENU, eGameStates.GAMEOVER };
			conf.interstitialSlots = new List<eGameStates> { eGameStates.MAINMENU, eGameStates.GAMEOVER };
		});
		Frames(3);
	}

	static T Create<T>(string name, Action<T> setup) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		setup?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>The menu on top of the stack, or null.</summary>
	public BaseMenu Top => menuManager == null || menuManager.menuStack.Count == 0 ? null : menuManager.menuStack[menuManager.menuStack.Count - 1];

	/// <summary>The object of that name in the top menu (active ones first), or null.</summary>
	public GameObject Find(string name) => Top == null ? null : FindIn(Top.gameObject, name, true);

	/// <summary>Runs one command line, printing to Console.Out; false once the player is done.</summary>
	public bool Execute(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return !Finished;
		try
		{
			switch (w[0])
			{
				case "tap" when w.Length is 2 or 3: Tap(w[1], w.Length == 3 ? w[2] : null); break;
				case "click" when w.Length == 2: Click(w[1]); break;
				case "drag" when w.Length is 3 or 4 && (w.Length == 3 || int.TryParse(w[3], out _)):
					Drag(w[1], w[2], w.Length == 4 ? int.Parse(w[3]) : DefaultDragSteps); break;
				case "key" when w.Length == 2 && w[1] == "escape": Host.PressKey(KeyCode.Escape); Host.Frame(); break;
				case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s):
					Host.Run(s); break;
				case "look" when w.Length == 1: Look(); return !Finished;
				case "state" when w.Length == 1: State(); return !Finished;
				case "quit" when w.Length == 1: Finished = true; return false;
				default: Say("unknown command: " + line.Trim() + " (" + Commands + ")"); return !Finished;
			}
			Frames(2);
		}
		catch (Exception e)
		{
			e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
			Say(e.GetType().Name + ": " + e.Message);
		}
		if (Application.quitRequested)
			Finished = true;
		return !Finished;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Frame();
	}

	static void Say(string s) => Console.Out.WriteLine(s);

	// What an NGUI button does: calls its method on a component of the menu, with the button's object.
	void Tap(string method, string objectName)
	{
		if (Top == null) { Say("no menu is open"); return; }
		GameObject arg = null;
		if (objectName != null && (arg = Find(objectName)) == null) { Say("no object " + objectName + " in " + Top.name); return; }
		var game = typeof(BaseMenu).Assembly;
		foreach (var c in Tree(Top.gameObject).SelectMany(go => go.GetComponents<MonoBehaviour>()))
		{
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(mi => mi.Name == method
				&& mi.DeclaringType.Assembly == game && (mi.GetParameters().Length == 0
				|| mi.GetParameters().Length == 1 && mi.GetParameters()[0].ParameterType == typeof(GameObject)));
			if (m == null)
				continue;
			if (m.GetParameters().Length == 1 && arg == null) { Say(method + " needs an object: tap " + method + " OBJECT"); return; }
			m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			return;
		}
		Say("no method " + method + " in " + Top.name);
	}

	void Click(string objectName)
	{
		GameObject go = Find(objectName) ?? GameObject.Find(objectName);
		if (go == null) { Say("no object " + objectName); return; }
		go.SendMessage("OnClick");
	}

	// The object held against the collider: enter, a stay per 0.02 s step, exit (as Unity's physics sends them).
	void Drag(string objectName, string colliderName, int steps)
	{
		GameObject go = Find(objectName);
		if (go == null) { Say("no object " + objectName + (Top == null ? "" : " in " + Top.name)); return; }
		if (!go.activeInHierarchy) { Say(objectName + " is not on screen"); return; }
		GameObject target = Find(colliderName) ?? GameObject.Find(colliderName);
		Collider col = target == null ? null : target.GetComponent<Collider>();
		if (col == null) { Say("no collider " + colliderName); return; }
		go.SendMessage("OnTriggerEnter", col, SendMessageOptions.DontRequireReceiver);
		for (int i = 0; i < steps && go.activeInHierarchy; i++)
		{
			Host.Frame(0.02f);
			if (go.activeInHierarchy)
				go.SendMessage("OnTriggerStay", col, SendMessageOptions.DontRequireReceiver);
		}
		if (go.activeInHierarchy)
			go.SendMessage("OnTriggerExit", col, SendMessageOptions.DontRequireReceiver);
	}

	// The top menu's objects on screen, indented by depth, with what each shows.
	void Look()
	{
		if (Top == null) { Say("no menu is open"); return; }
		Print(Top.gameObject, 0);
	}

	static void Print(GameObject go, int depth)
	{
		if (!go.activeInHierarchy)
			return;
		var s = new List<string> { new string(' ', 2 * depth) + go.name };
		var texture = go.GetComponent<UITexture>();
		if (texture != null)
			s.Add("texture=" + (texture.mainTexture != null ? texture.mainTexture.name : "none"));
		var widget = go.GetComponent<UIWidget>();
		if (widget != null)
			s.Add("alpha=" + F(widget.alpha));
		var bar = go.GetComponent<UIProgressBar>();
		if (bar != null)
			s.Add("value=" + F(bar.value));
		var col = go.GetComponent<Collider>();
		if (col != null)
			s.Add("collider=" + (col.enabled ? "on" : "off"));
		var emitter = go.GetComponent<ParticleEmitter>();
		if (emitter != null)
			s.Add("emit=" + (emitter.emit ? "on" : "off"));
		if (go.GetComponent<TweenPosition>() != null)
			s.Add("pos=" + F(go.transform.localPosition.x) + "," + F(go.transform.localPosition.y));
		Say(string.Join(" ", s));
		for (int i = 0; i < go.transform.childCount; i++)
			Print(go.transform.GetChild(i).gameObject, depth + 1);
	}

	static string F(float f) => f.ToString("0.###", CultureInfo.InvariantCulture);

	void State()
	{
		Say("menus: " + (menuManager == null ? "" : string.Join(" > ", menuManager.menuStack.Select(m => m.GetType().Name))));
		GameManager gm = GameManager.Instance;
		Say(string.Join(" ", StateFields.Select(f => f + "=" + typeof(GameManager).GetField(f)?.GetValue(gm))));
	}

	/// <summary>The object and all below it, depth first.</summary>
	internal static IEnumerable<GameObject> Tree(GameObject root)
	{
		yield return root;
		for (int i = 0; i < root.transform.childCount; i++)
			foreach (var go in Tree(root.transform.GetChild(i).gameObject))
				yield return go;
	}

	/// <summary>The object of that name under root: exact name before any case, and active ones first if asked.</summary>
	internal static GameObject FindIn(GameObject root, string name, bool activeFirst)
	{
		var all = Tree(root).ToList();
		foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
		{
			var named = all.Where(go => string.Equals(go.name, name, comparison)).ToList();
			var pick = activeFirst ? named.FirstOrDefault(go => go.activeInHierarchy) ?? named.FirstOrDefault() : named.FirstOrDefault();
			if (pick != null)
				return pick;
		}
		return null;
	}
}
