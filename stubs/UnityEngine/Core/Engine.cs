// Stands in for the engine's player loop: host side, not Unity API (scenes built in code, frames, prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
	private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
	private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
	private static readonly List<Behaviour> _waking = new List<Behaviour>();
	private static readonly List<(Object obj, double due)> _doomed = new List<(Object, double)>();
	private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
	private static List<Action> _later = new List<Action>();
	private static string _pendingScene;
	private static double _now;
	private static int _frame;
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
	// Above zero while a scene builder or Instantiate runs: components added then wake when it ends.
	internal static int hold;

	public static void RegisterScene(string name, Action build) => _scenes[name] = build;

	// Takes effect at the start of the next Frame.
	public static void LoadScene(string name)
	{
		if (!_scenes.ContainsKey(name)) throw new ArgumentException("No scene registered as " + name);
		_pendingScene = name;
	}

	// Live scene objects, prefabs left out, in creation order.
	public static IEnumerable<GameObject> Objects => objects.Where(o => o.InScene).ToArray();

	// Takes the object and its children out of the scene, silently; only Instantiate copies it.
	public static GameObject MakePrefab(GameObject go)
	{
		go.transform.Attach(null);
		go.prefab = true;
		foreach (var b in Tree(go).SelectMany(g => g.components).OfType<Behaviour>())
		{
			b.live = false;
			if (b is MonoBehaviour m) StopCoroutines(m);
		}
		return go;
	}

	public static void Frame(float deltaTime)
	{
		_frame++;
		_now += deltaTime;
		Time.deltaTime = deltaTime;
		Time.time = (float)_now;
		if (_pendingScene != null) Load();
		var later = _later;
		_later = new List<Action>();
		foreach (var action in later)
		{
			try { action(); }
			catch (Exception e) { Debug.Log(e); }
		}
		// No Start for what Destroy was called on: the engine has removed it before its first frame
		// (a kept singleton's duplicate, destroyed in Awake, never starts).
		for (var i = 0; i < behaviours.Count; i++)
		{
			var b = behaviours[i];
			if (b.live && !b.started && !b.IsDoomed) { b.started = true; Send(b, "Start"); }
		}
		Physics2D.Step(deltaTime);
		Each("Update");
		foreach (var c in _coroutines.ToArray())
			if (Due(c)) Step(c);
		_coroutines.RemoveAll(c => c.done);
		DG.Tweening.DOTween.Step(deltaTime);
		Each("LateUpdate");
		for (var guard = 0; guard < 100 && _doomed.Exists(d => d.due <= _now + 1e-6); guard++)
		{
			var due = _doomed.FindAll(d => d.due <= _now + 1e-6);
			_doomed.RemoveAll(d => d.due <= _now + 1e-6);
			foreach (var d in due) DestroyNow(d.obj);
		}
		Sweep();
		Input.EndFrame();
	}

	// Destroys everything without messages; forgets scenes, time, input and the PlayerPrefs read.
	public static void Reset()
	{
		foreach (var go in objects)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
		}
		objects.Clear();
		behaviours.Clear();
		_waking.Clear();
		_doomed.Clear();
		_coroutines.Clear();
		_later.Clear();
		_scenes.Clear();
		_pendingScene = null;
		hold = _frame = 0;
		_now = 0;
		Time.deltaTime = Time.time = 0f;
		Input.Reset();
		PlayerPrefs.Forget();
		Physics2D.ResetState();
		DG.Tweening.DOTween.ResetState();
		GoogleMobileAds.Api.RewardBasedVideoAd.ResetState();
		Facebook.FacebookLogin.LogOut();
	}

	// Runs the action at the start of the next Frame, after the pending scene load.
	internal static void Later(Action action) => _later.Add(action);

	// Destroys the roots not kept by DontDestroyOnLoad, then runs the scene's builder.
	private static void Load()
	{
		var build = _scenes[_pendingScene];
		_pendingScene = null;
		foreach (var go in objects.ToArray())
			if (go.transform.parent == null && !go.kept && !go.prefab) DestroyNow(go);
		Sweep();
		hold++;
		try { build(); }
		finally { Release(); }
	}

	private static void Sweep()
	{
		objects.RemoveAll(o => o.destroyed);
		behaviours.RemoveAll(b => b.destroyed);
	}

	internal static void Release()
	{
		if (--hold > 0) return;
		var waking = _waking.ToArray();
		_waking.Clear();
		foreach (var b in waking)
		{
			b.pendingWake = false;
			Refresh(b);
		}
	}

	internal static void Added(Component c)
	{
		if (!(c is Behaviour b)) return;
		behaviours.Add(b);
		if (hold > 0) { b.pendingWake = true; _waking.Add(b); }
		else Refresh(b);
	}

	// Awake when first active, then OnEnable each time the behaviour turns active and enabled; an
	// inactive object's coroutines stop.
	internal static void Refresh(Behaviour b)
	{
		if (b.destroyed || b.pendingWake) return;
		var go = b.gameObject;
		if (!go.activeInHierarchy)
		{
			if (b is MonoBehaviour m) StopCoroutines(m);
			b.live = false;
			return;
		}
		if (!b.awoken)
		{
			b.awoken = true;
			Send(b, "Awake");
			if (b.destroyed || !go.activeInHierarchy) return;
		}
		if (b._enabled != b.live)
		{
			b.live = b._enabled;
			if (b.live) Send(b, "OnEnable");
		}
	}

	internal static void RefreshTree(GameObject go)
	{
		foreach (var b in Tree(go).SelectMany(g => g.components).OfType<Behaviour>().ToArray()) Refresh(b);
	}

	private static List<GameObject> Tree(GameObject go, List<GameObject> into = null)
	{
		into ??= new List<GameObject>();
		into.Add(go);
		foreach (var child in go.transform.children.ToArray()) Tree(child.gameObject, into);
		return into;
	}

	private static void Each(string message)
	{
		foreach (var b in behaviours.ToArray())
			if (b.started && b.live && !b.destroyed) Send(b, message);
	}

	// Calls the method of that name on the component's type or its bases, public or not; an
	// exception is logged and the frame goes on, as in the engine.
	internal static void Send(Component c, string message, object arg = null)
	{
		var key = (c.GetType(), message);
		if (!_methods.TryGetValue(key, out var method))
		{
			for (var t = c.GetType(); t != null && method == null; t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters);
			_methods[key] = method;
		}
		if (method == null) return;
		try
		{
			method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
		}
		catch (TargetInvocationException e) { Debug.Log($"{c.GetType().Name}.{message}: {e.InnerException}"); }
	}

	internal static void Destroy(Object obj, float t)
	{
		if (!obj) return;
		if (t <= 0f) obj.doomed = true;
		_doomed.Add((obj, _now + t));
	}

	private static void DestroyNow(Object obj)
	{
		if (obj.destroyed || obj is Transform) return;
		if (obj is GameObject go)
		{
			var tree = Tree(go);
			foreach (var g in tree)
				foreach (var c in g.components.ToArray()) Kill(c);
			foreach (var c in tree.SelectMany(g => g.components.Append<Object>(g))) c.destroyed = true;
			go.transform.Attach(null);
		}
		else if (obj is Component c)
		{
			Kill(c);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}
		else obj.destroyed = true;
	}

	// OnDestroy if it woke.
	private static void Kill(Component c)
	{
		if (!(c is Behaviour b) || b.destroyed) return;
		if (b is MonoBehaviour m) StopCoroutines(m);
		b.live = false;
		if (b.awoken) Send(b, "OnDestroy");
	}

	internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
	{
		if (owner.destroyed || !owner.gameObject.activeInHierarchy)
		{
			Debug.Log($"Coroutine couldn't be started on {owner.name}: the object is inactive");
			return null;
		}
		var c = new Coroutine(owner, routine);
		_coroutines.Add(c);
		Step(c);
		return c;
	}

	internal static void StopCoroutines(MonoBehaviour owner)
	{
		foreach (var c in _coroutines)
			if (c.owner == owner) c.done = true;
	}

	private static bool Due(Coroutine c)
	{
		if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
		return !c.done && _frame >= c.frame && _now + 1e-6 >= c.until;
	}

	// Runs the routine to its next yield and notes when it is due again.
	private static void Step(Coroutine c)
	{
		bool more;
		try { more = c.routine.MoveNext(); }
		catch (Exception e) { Debug.Log($"{c.owner.GetType().Name} coroutine: {e}"); more = false; }
		if (!more) { c.done = true; return; }
		var y = c.routine.Current;
		c.frame = _frame + 1;
		c.until = y is WaitForSeconds w ? _now + w.seconds : 0;
	}
}
