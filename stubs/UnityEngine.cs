// Stand-in for the Unity engine (namespace UnityEngine): only the members the game calls.
// This file: the object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object {
	internal bool destroyed;
	string objectName;

	public virtual string name { get => objectName; set => objectName = value; }

	// Unity-style null: a destroyed object compares equal to null and converts to false.
	internal static bool IsNull (Object o) => o is null || o.destroyed;
	public static bool operator == (Object a, Object b) => IsNull (a) || IsNull (b) ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b);
	public static bool operator != (Object a, Object b) => !(a == b);
	public static implicit operator bool (Object o) => !IsNull (o);
	public override bool Equals (object other) => other is Object o ? this == o : other is null && destroyed;
	public override int GetHashCode () => RuntimeHelpers.GetHashCode (this);
	public override string ToString () => name + " (" + GetType ().FullName + ")";

	internal Object CloneRaw () => (Object)MemberwiseClone ();

	public static void Destroy (Object obj, float t = 0f) => Host.ScheduleDestroy (obj, t);
	/// <summary>
	/// Only a GameObject can be copied here. Unity's Instantiate also copies a lone component or
	/// asset, and has overloads taking a position, rotation or parent.
	/// </summary>
	public static GameObject Instantiate (GameObject original) => Host.Clone (original);

	// Components on objects active in hierarchy only, like Unity.
	public static Object FindObjectOfType (Type type) =>
		Host.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
	public static T FindObjectOfType<T> () where T : Object => (T)FindObjectOfType (typeof(T));
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component> ();
	internal bool active = true;

	public GameObject (string name) {
		this.name = name;
		components.Add (new Transform { gameObject = this });
		Host.objects.Add (this);
	}

	public Transform transform => (Transform)components [0];
	public bool activeSelf => active;
	public bool activeInHierarchy => active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);

	public void SetActive (bool value) {
		if (active == value)
			return;
		active = value;
		Host.SyncTree (this);
	}

	public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
	public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

	public Component AddComponent (Type componentType) {
		var c = (Component)Activator.CreateInstance (componentType, true);
		c.gameObject = this;
		components.Add (c);
		(c as MonoBehaviour)?.Sync ();
		return c;
	}

	public void SendMessage (string methodName) => Host.Send (this, methodName, false, null, SendMessageOptions.RequireReceiver);
	public void SendMessage (string methodName, object value) => Host.Send (this, methodName, true, value, SendMessageOptions.RequireReceiver);
	public void SendMessage (string methodName, object value, SendMessageOptions options) => Host.Send (this, methodName, true, value, options);
	public void SendMessage (string methodName, SendMessageOptions options) => Host.Send (this, methodName, false, null, options);

	/// <summary>
	/// Only an exact name matches here. Unity also reads a name containing '/' as a path down the
	/// hierarchy.
	/// </summary>
	public static GameObject Find (string name) => Host.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject?.transform;

	public override string name {
		get => gameObject is null ? base.name : gameObject.name;
		set { if (gameObject is null) base.name = value; else gameObject.name = value; }
	}

	public T GetComponent<T> () => gameObject.GetComponent<T> ();
	public T[] GetComponents<T> () => gameObject.GetComponents<T> ();
	public void SendMessage (string methodName) => gameObject.SendMessage (methodName);
	public void SendMessage (string methodName, object value) => gameObject.SendMessage (methodName, value);
	public void SendMessage (string methodName, object value, SendMessageOptions options) => gameObject.SendMessage (methodName, value, options);
	public void SendMessage (string methodName, SendMessageOptions options) => gameObject.SendMessage (methodName, options);

	// A copy made by Instantiate starts with fresh engine state on its new object.
	internal virtual void ResetForClone (GameObject owner) {
		gameObject = owner;
		destroyed = false;
	}
}

public class Transform : Component {
	internal Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform> ();

	public Vector3 localPosition { get; set; }
	public Quaternion localRotation { get; set; } = Quaternion.identity;
	public Vector3 localScale { get; set; } = Vector3.one;
	public Transform parent { get => parentTransform; set => SetParent (value); }
	public int childCount => children.Count;
	public Transform GetChild (int index) => children [index];

	/// <summary>
	/// Local position, rotation and scale stay as they were. Unity's SetParent and parent setter
	/// keep the world position by default, changing the local values to do so.
	/// </summary>
	public void SetParent (Transform newParent) {
		for (Transform p = newParent; !(p is null); p = p.parentTransform)
			if (ReferenceEquals (p, this))
				throw new InvalidOperationException ("SetParent would make a cycle");
		parentTransform?.children.RemoveAll (t => ReferenceEquals (t, this));
		parentTransform = newParent;
		newParent?.children.Add (this);
		Host.SyncTree (gameObject);
	}

	// Direct child by name; "a/b" walks down a path.
	public Transform Find (string name) {
		Transform t = this;
		foreach (string part in name.Split ('/'))
			if ((t = t.children.FirstOrDefault (c => c.name == part)) is null)
				return null;
		return t;
	}
}

public class Behaviour : Component {
	internal bool enabledFlag = true;

	public bool enabled {
		get => enabledFlag;
		set {
			if (enabledFlag == value)
				return;
			enabledFlag = value;
			(this as MonoBehaviour)?.Sync ();
		}
	}
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started, running;

	// Awake the first time the object is active in hierarchy, then OnEnable/OnDisable whenever
	// "active and enabled" flips.
	internal void Sync () {
		if (destroyed || gameObject is null || gameObject.destroyed)
			return;
		if (!awoken && gameObject.activeInHierarchy) {
			awoken = true;
			Host.Call (this, "Awake");
		}
		bool run = awoken && enabledFlag && !destroyed && gameObject.activeInHierarchy;
		if (run != running) {
			running = run;
			Host.Call (this, run ? "OnEnable" : "OnDisable");
		}
	}

	internal override void ResetForClone (GameObject owner) {
		base.ResetForClone (owner);
		awoken = started = running = false;
	}

	public void Invoke (string methodName, float time) => Host.AddInvoke (this, methodName, time, -1f);
	public void InvokeRepeating (string methodName, float time, float repeatRate) => Host.AddInvoke (this, methodName, time, repeatRate);
	public void CancelInvoke () => Host.CancelInvokes (this, null);
	public void CancelInvoke (string methodName) => Host.CancelInvokes (this, methodName);
	public bool IsInvoking () => Host.HasInvokes (this, null);
	public bool IsInvoking (string methodName) => Host.HasInvokes (this, methodName);

	public Coroutine StartCoroutine (IEnumerator routine) {
		if (gameObject.activeInHierarchy)
			return Host.StartRoutine (this, routine);
		Debug.LogError ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
		return null;
	}
}

public sealed class Coroutine {
	internal bool done;
}

public sealed class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds (float seconds) => this.seconds = seconds;
}

[AttributeUsage (AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }
