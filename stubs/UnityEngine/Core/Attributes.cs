// Stands in for UnityEngine's script attributes; only SerializeField has an effect (Instantiate).
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public sealed class ContextMenu : Attribute
{
	public ContextMenu(string itemName) { }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
	public RequireComponent(Type type) { }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
	public AddComponentMenu(string menuName, int order = 0) { }
}

// A non-public field that Instantiate copies like a public one.
[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }
