// Stands in for UnityEngine's script attributes; only RequireComponent has an effect (AddComponent).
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
	internal readonly Type type;
	public RequireComponent(Type type) { this.type = type; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
	public AddComponentMenu(string menuName, int order = 0) { }
}

// A non-public field that Instantiate copies like a public one.
[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }
