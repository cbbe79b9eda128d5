// Stands in for UnityEngine.GameObject: a named, tagged node of the scene that holds components.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object
{
	internal readonly List<Component> components = new List<Component>();
	internal bool active = true, kept, prefab;

	public string tag { get; set; } = "Untagged";
	public int layer { get; set; }
	public Transform transform { get; }
	public bool activeSelf => active;
	public bool activeInHierarchy => !destroyed && active && (transform.parent is Transform p ? p.gameObject.activeInHierarchy : !prefab);

	// A RectTransform among the types makes the transform a RectTransform.
	public GameObject(string name = "New Game Object", params Type[] components)
		: this(name, Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)))
	{
		foreach (var t in components)
			if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
	}

	internal GameObject(string name, bool rect)
	{
		this.name = name;
		transform = rect ? new RectTransform() : new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Engine.objects.Add(this);
	}

	internal bool InScene => !destroyed && !transform.root.gameObject.prefab;
	internal override bool IsDoomed => base.IsDoomed || transform.parent is Transform p && p.gameObject.IsDoomed;

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type type)
	{
		var added = Add(type);
		Engine.Added(added);
		return added;
	}

	internal Component Add(Type type)
	{
		var c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T>()
	{
		foreach (var c in components)
			if (!c.destroyed && c is T t) return t;
		return default;
	}

	public T[] GetComponents<T>()
	{
		var found = new List<T>();
		foreach (var c in components)
			if (!c.destroyed && c is T t) found.Add(t);
		return found.ToArray();
	}

	public bool CompareTag(string tag) => this.tag == tag;

	public void SetActive(bool value)
	{
		if (active == value) return;
		active = value;
		Engine.RefreshTree(this);
	}

	// Calls the method of that name (public or not, with the value or no argument) on every
	// component, when the object is active and the component enabled.
	public void SendMessage(string methodName, object value = null)
	{
		if (!activeInHierarchy) return;
		foreach (var c in components.ToArray())
			if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) Engine.Send(c, methodName, value);
	}
}
