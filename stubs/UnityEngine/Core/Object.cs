// Stands in for UnityEngine.Object: named engine objects that read as null once destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	private string _name;
	internal bool destroyed, doomed;

	public virtual string name { get => _name; set => _name = value; }

	// Destroy was called, even if it is carried out only at the end of the frame.
	internal virtual bool IsDoomed => destroyed || doomed;

	public static bool operator ==(Object a, Object b)
	{
		bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
	public override bool Equals(object other) => ReferenceEquals(this, other) || other is null && destroyed;
	public override int GetHashCode() => base.GetHashCode();

	public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		=> Clone(original, null, (position, rotation));
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		=> Clone(original, parent, (position, rotation));

	// A GameObject (with its children) or a component goes at the end of the frame, or after t seconds.
	public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

	public static void DontDestroyOnLoad(Object target)
	{
		// A component passed here is ignored in this stub, unlike Unity, which keeps a component's
		// GameObject across scene loads as well.
		if (target is GameObject go) go.transform.root.gameObject.kept = true;
	}

	// Components of type T (a class or an interface) on live, active scene objects.
	public static T[] FindObjectsOfType<T>()
	{
		var found = new List<T>();
		foreach (var go in Engine.objects)
			if (go.activeInHierarchy)
				foreach (var c in go.components)
					if (!c.destroyed && c is T t) found.Add(t);
		return found.ToArray();
	}

	// Copies the hierarchy and what the engine would serialize, references into it pointing at the
	// copies, then wakes the copy.
	private static T Clone<T>(T original, Transform parent, (Vector3 position, Quaternion rotation)? at) where T : Object
	{
		// Only GameObjects can be copied in this stub, and anything else throws, unlike Unity,
		// where Instantiate also accepts a component and returns the matching component on the
		// cloned object.
		var src = original as GameObject ?? throw new ArgumentException("Instantiate copies GameObjects");
		var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		Engine.hold++;
		try
		{
			var copy = Copy(src, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
			copy.name = src.name + "(Clone)";
			var t = copy.transform;
			if (parent != null) t.SetParent(parent, false);
			else { t.position = src.transform.position; t.rotation = src.transform.rotation; }
			if (at is { } a) { t.position = a.position; t.rotation = a.rotation; }
			return (T)map[original];
		}
		finally { Engine.Release(); }
	}

	private static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
	{
		var go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer, active = src.activeSelf };
		go.transform.CopyLocal(src.transform);
		map[src] = go;
		map[src.transform] = go.transform;
		foreach (var c in src.components)
		{
			if (c is Transform || c.destroyed) continue;
			var n = go.Add(c.GetType());
			if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
			map[c] = n;
			Engine.Added(n);
		}
		foreach (var child in src.transform.children) Copy(child.gameObject, map).transform.Attach(go.transform);
		return go;
	}

	private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
	{
		for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
	}

	// Arrays, lists and [Serializable] classes deeply; engine objects mapped to their copies.
	private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
	{
		if (v is null) return null;
		if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
		if (v is Array a)
		{
			var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (var i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map, depth), i);
			return array;
		}
		var type = v.GetType();
		if (type.IsValueType || depth > 7) return v;
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			var list = (IList)Activator.CreateInstance(type);
			foreach (var item in (IList)v) list.Add(CopyValue(item, map, depth));
			return list;
		}
		if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly || v is Delegate) return v;
		var copy = Activator.CreateInstance(type, true);
		CopyFields(v, copy, map, depth + 1);
		return copy;
	}
}
