// Stands in for UnityEngine.Transform: position, rotation and scale in a parent/child hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
	private Vector3 _position, _scale = Vector3.one;
	private Quaternion _rotation = Quaternion.identity;
	private Transform _parent;
	internal readonly List<Transform> children = new List<Transform>();

	public Vector3 localPosition { get => _position; set => _position = value; }
	public Vector3 localScale { get => _scale; set => _scale = value; }
	public Transform parent { get => _parent; set => SetParent(value); }
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];
	internal Transform root => _parent == null ? this : _parent.root;

	public Vector3 position
	{
		get => _parent == null ? _position : _parent.ToWorld(_position);
		set => _position = _parent == null ? value : _parent.ToLocal(value);
	}

	public Quaternion rotation
	{
		get => _parent == null ? _rotation : _parent.rotation * _rotation;
		set => _rotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
	}

	public Vector3 right => rotation * Vector3.right;
	public Vector3 forward => rotation * Vector3.forward;

	// Setting turns the object about z so that up points along the value (x, y); zero gives no turn.
	public Vector3 up
	{
		get => rotation * Vector3.up;
		// Unity's up setter turns the shortest way from world up to the value in 3D; this one
		// drops z and turns only about the z axis.
		set => rotation = value.x == 0f && value.y == 0f ? Quaternion.identity
			: Quaternion.Euler(0f, 0f, MathF.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90f);
	}

	// Moves along the object's own axes.
	public void Translate(Vector3 translation) => position += rotation * translation;

	public void SetParent(Transform parent, bool worldPositionStays = true)
	{
		if (ReferenceEquals(parent, _parent)) return;
		for (var t = parent; t != null; t = t._parent)
			if (ReferenceEquals(t, this)) return;
		var wasActive = gameObject.activeInHierarchy;
		Vector3 p = position, s = lossyScale;
		var r = rotation;
		Attach(parent);
		if (worldPositionStays)
		{
			position = p;
			rotation = r;
			_scale = parent == null ? s : Div(s, parent.lossyScale);
		}
		if (wasActive != gameObject.activeInHierarchy) Engine.RefreshTree(gameObject);
	}

	// Re-parents keeping the local values, without messages.
	internal void Attach(Transform parent)
	{
		_parent?.children.Remove(this);
		_parent = parent;
		parent?.children.Add(this);
	}

	internal void CopyLocal(Transform t)
	{
		_position = t._position;
		_rotation = t._rotation;
		_scale = t._scale;
	}

	private Vector3 lossyScale => _parent == null ? _scale : Vector3.Scale(_parent.lossyScale, _scale);
	private Vector3 ToWorld(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
	private Vector3 ToLocal(Vector3 w) => Div(Quaternion.Inverse(rotation) * (w - position), lossyScale);
	private static float Div(float a, float b) => b == 0f ? 0f : a / b;
	private static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
}
