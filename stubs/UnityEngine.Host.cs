// Stand-in for the Unity engine (namespace UnityEngine): only the members the game calls.
// This file: Host, the stand-in's driver (frames, messages, Invoke, coroutines, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host {
	const double Eps = 1e-6;
	const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	sealed class InvokeCall { public MonoBehaviour target; public string method; public double due; public float rate; public bool dead; }
	sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public double until; public int frame; public Coroutine handle = new Coroutine (); }
	sealed class Doomed { public Object obj; public double due; }

	internal static readonly List<GameObject> objects = new List<GameObject> ();
	static readonly List<InvokeCall> invokes = new List<InvokeCall> ();
	static readonly List<Routine> routines = new List<Routine> ();
	static List<Doomed> doomed = new List<Doomed> ();
	static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
	internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
	static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]> ();
	internal static double now;
	internal static float delta;
	static int frame;

	// One frame: time, due Invokes, coroutines, Start for new behaviours, Update, end-of-frame destroys.
	public static void Frame (float deltaTime = 1f / 60f) {
		frame++;
		delta = deltaTime;
		now += deltaTime;
		keysDown.UnionWith (pressed);
		pressed.Clear ();

		foreach (InvokeCall call in invokes.Where (c => c.due <= now + Eps).OrderBy (c => c.due).ToList ()) {
			if (call.dead || (call.dead = call.target.destroyed))
				continue;
			call.dead = call.rate < 0;
			call.due = call.rate > 0 ? call.due + call.rate : now;
			if (!Call (call.target, call.method))
				Debug.LogError ("Trying to Invoke method: " + call.target.GetType ().Name + "." + call.method + " couldn't be called.");
		}
		invokes.RemoveAll (c => c.dead);

		// Coroutines resume here, before this frame's Start and Update. Unity resumes coroutines
		// waiting on null or WaitForSeconds after Update.
		foreach (Routine r in routines.ToList ()) {
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				r.handle.done = true;
			else if (!r.handle.done && r.frame < frame && Ready (r))
				Step (r);
		}
		routines.RemoveAll (r => r.handle.done);

		// Start before the first Update; behaviours added during Start also start this frame.
		for (bool any = true; any;) {
			any = false;
			foreach (MonoBehaviour mb in Behaviours ().Where (b => b.running && !b.started && !b.destroyed)) {
				mb.started = any = true;
				Call (mb, "Start");
			}
		}
		// Only Start and Update are sent each frame. Unity also sends FixedUpdate, LateUpdate and
		// its other per-frame messages, which never run here.
		foreach (MonoBehaviour mb in Behaviours ())
			if (mb.running && mb.started && !mb.destroyed)
				Call (mb, "Update");

		// OnDestroy may destroy more, so repeat until nothing is due.
		for (List<Doomed> due; (due = doomed.Where (d => d.due <= now + Eps).ToList ()).Count > 0;) {
			doomed = doomed.Except (due).ToList ();
			foreach (Doomed d in due)
				DestroyNow (d.obj);
		}
		keysDown.Clear ();
	}

	// Frames of 1/60 s until that much game time has passed.
	public static void Run (float seconds) {
		for (int i = (int)Math.Ceiling (seconds * 60.0 - 1e-4); i > 0; i--)
			Frame ();
	}

	public static void PressKey (KeyCode key) => pressed.Add (key);

	// Forgets every object (they then compare == null), invoke and coroutine; Time back to 0.
	// Like unloading the scene, running behaviours get OnDisable first.
	public static void Reset () {
		Behaviours ().ForEach (Disable);
		foreach (GameObject g in objects) {
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
		}
		objects.Clear (); invokes.Clear (); routines.Clear (); doomed.Clear (); pressed.Clear (); keysDown.Clear ();
		now = delta = frame = 0;
		Application.openedURLs.Clear ();
		Application.quitRequested = false;
	}

	static List<MonoBehaviour> Behaviours () => objects.ToList ().SelectMany (g => g.components.ToList ()).OfType<MonoBehaviour> ().ToList ();

	internal static void SyncTree (GameObject g) {
		foreach (Component c in g.components.ToList ())
			(c as MonoBehaviour)?.Sync ();
		foreach (Transform child in g.transform.children.ToList ())
			SyncTree (child.gameObject);
	}

	static bool IsEngineType (Type t) => t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine";

	// Methods of that name with at most one parameter, any visibility, most derived first.
	static MethodInfo[] Methods (Type type, string name) {
		if (!methodCache.TryGetValue ((type, name), out MethodInfo[] found)) {
			var list = new List<MethodInfo> ();
			for (Type t = type; t != null && !IsEngineType (t); t = t.BaseType)
				list.AddRange (t.GetMethods (Declared).Where (m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters ().Length <= 1));
			methodCache [(type, name)] = found = list.ToArray ();
		}
		return found;
	}

	static bool Accepts (MethodInfo m, object arg) {
		Type p = m.GetParameters () [0].ParameterType;
		return arg == null ? !p.IsValueType || Nullable.GetUnderlyingType (p) != null : p.IsInstanceOfType (arg);
	}

	// Calls a message on one behaviour; with a value, a method without parameters is still called
	// (without it). Returns false when the behaviour has no method of that name.
	internal static bool Call (MonoBehaviour mb, string name, bool hasArg = false, object arg = null) {
		MethodInfo[] ms = Methods (mb.GetType (), name);
		if (ms.Length == 0)
			return false;
		MethodInfo pick = hasArg ? ms.FirstOrDefault (m => m.GetParameters ().Length == 1 && Accepts (m, arg)) : null;
		pick ??= ms.FirstOrDefault (m => m.GetParameters ().Length == 0);
		if (pick == null)
			Debug.LogError ("Failed to call function " + name + " of class " + mb.GetType ().Name + ": " + (hasArg ? "the value does not fit its parameter" : "it requires a parameter"));
		else
			try {
				object result = pick.Invoke (mb, pick.GetParameters ().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && mb.gameObject.activeInHierarchy)
					StartRoutine (mb, routine);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
			}
		return true;
	}

	// Like Unity, an exception thrown by a script is logged and the frame goes on.
	static void LogException (Exception e) =>
		Console.Out.WriteLine (e.GetType ().Name + ": " + e.Message + " (" + e.StackTrace?.Split ('\n') [0].Trim () + ")");

	internal static void Send (GameObject g, string name, bool hasArg, object arg, SendMessageOptions options) {
		bool received = false;
		foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour> ().ToList ())
			received |= !mb.destroyed && Call (mb, name, hasArg, arg);
		if (!received && options == SendMessageOptions.RequireReceiver)
			Debug.LogError ("SendMessage " + name + " has no receiver!");
	}

	internal static void AddInvoke (MonoBehaviour mb, string method, float delay, float rate) =>
		invokes.Add (new InvokeCall { target = mb, method = method, due = now + delay, rate = rate });

	internal static void CancelInvokes (MonoBehaviour mb, string method) =>
		invokes.RemoveAll (c => ReferenceEquals (c.target, mb) && (method == null || c.method == method) && (c.dead = true));

	internal static bool HasInvokes (MonoBehaviour mb, string method) =>
		invokes.Any (c => !c.dead && ReferenceEquals (c.target, mb) && (method == null || c.method == method));

	// The body runs at once up to its first yield, like Unity.
	internal static Coroutine StartRoutine (MonoBehaviour mb, IEnumerator body) {
		var r = new Routine { owner = mb, body = body };
		Step (r);
		if (!r.handle.done)
			routines.Add (r);
		return r.handle;
	}

	static void Step (Routine r) {
		r.frame = frame;
		try {
			if (r.body.MoveNext ()) {
				r.wait = r.body.Current;
				// Any yielded value other than WaitForSeconds, WWW or Coroutine waits one frame,
				// as null does. Unity runs a yielded IEnumerator as a nested coroutine and resumes
				// only when that finishes.
				r.until = now + (r.wait is WaitForSeconds w ? w.seconds : 0);
				return;
			}
		} catch (Exception e) {
			LogException (e);
		}
		r.handle.done = true;
	}

	// null (or anything else): the next frame.
	static bool Ready (Routine r) => r.wait is WWW www ? www.isDone : r.wait is Coroutine c ? c.done : now + Eps >= r.until;

	internal static void ScheduleDestroy (Object obj, float delay) {
		if (!Object.IsNull (obj))
			doomed.Add (new Doomed { obj = obj, due = now + delay });
	}

	static void DestroyNow (Object obj) {
		if (obj.destroyed)
			return;
		if (obj is Transform)
			Debug.LogError ("Destroying the transform component is not permitted. Destroy the GameObject instead.");
		else if (obj is GameObject g) {
			var tree = new List<GameObject> ();
			Collect (g, tree);
			List<MonoBehaviour> all = tree.SelectMany (x => x.components.OfType<MonoBehaviour> ()).ToList ();
			all.ForEach (Disable);
			all.Where (mb => mb.awoken).ToList ().ForEach (mb => Call (mb, "OnDestroy"));
			foreach (GameObject x in tree) {
				x.components.ForEach (c => c.destroyed = true);
				x.destroyed = true;
				objects.RemoveAll (o => ReferenceEquals (o, x));
			}
			g.transform.parentTransform?.children.RemoveAll (t => ReferenceEquals (t, g.transform));
		} else if (obj is Component c) {
			if (c is MonoBehaviour mb) {
				Disable (mb);
				if (mb.awoken)
					Call (mb, "OnDestroy");
			}
			c.gameObject.components.RemoveAll (x => ReferenceEquals (x, c));
		}
		obj.destroyed = !(obj is Transform);
	}

	static void Disable (MonoBehaviour mb) {
		if (mb.running) {
			mb.running = false;
			Call (mb, "OnDisable");
		}
	}

	static void Collect (GameObject g, List<GameObject> into) {
		into.Add (g);
		foreach (Transform child in g.transform.children)
			Collect (child.gameObject, into);
	}

	// Deep copy of the tree at the scene root; fields referring into the source tree refer to the
	// copies (arrays and lists are copied too). Awake/OnEnable run for active copies.
	internal static GameObject Clone (GameObject original) {
		var map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
		var copies = new List<Component> ();
		GameObject root = CloneTree (original, null, map, copies);
		foreach (Component c in copies)
			for (Type t = c.GetType (); t != null && !IsEngineType (t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (Declared)) {
					object value = f.GetValue (c), mapped = Remap (value, map);
					if (!ReferenceEquals (value, mapped))
						f.SetValue (c, mapped);
				}
		SyncTree (root);
		return root;
	}

	static GameObject CloneTree (GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies) {
		// The copy keeps the source's name. Unity names the root copy with "(Clone)" appended.
		var g = new GameObject (src.name) { active = src.active };
		Transform st = src.transform, gt = g.transform;
		gt.localPosition = st.localPosition;
		gt.localRotation = st.localRotation;
		gt.localScale = st.localScale;
		gt.parentTransform = parent;
		parent?.children.Add (gt);
		map [src] = g;
		map [st] = gt;
		foreach (Component c in src.components.Skip (1)) {
			// MemberwiseClone copies every field, private and non-serialized ones included.
			// Unity's Instantiate copies only serialized fields, so the other fields of a Unity
			// copy start from their initializers.
			var copy = (Component)c.CloneRaw ();
			copy.ResetForClone (g);
			g.components.Add (copy);
			copies.Add (copy);
			map [c] = copy;
		}
		foreach (Transform child in st.children)
			CloneTree (child.gameObject, gt, map, copies);
		return g;
	}

	static object Remap (object value, Dictionary<Object, Object> map) {
		if (value is Object o)
			return map.TryGetValue (o, out Object copy) ? copy : o;
		if (value is Array a && a.Rank == 1) {
			var copy = (Array)a.Clone ();
			for (int i = 0; i < copy.Length && !a.GetType ().GetElementType ().IsValueType; i++)
				copy.SetValue (Remap (copy.GetValue (i), map), i);
			return copy;
		}
		if (value is IList list && value.GetType ().IsGenericType && value.GetType ().GetGenericTypeDefinition () == typeof(List<>)) {
			var copy = (IList)Activator.CreateInstance (value.GetType ());
			foreach (object item in list)
				copy.Add (Remap (item, map));
			return copy;
		}
		return value;
	}
}
