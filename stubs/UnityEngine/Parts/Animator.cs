// Stands in for UnityEngine.Animator: keeps the bool parameters set, plays nothing.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Behaviour
{
    private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => _bools[name] = value;
    public bool GetBool(string name) => _bools.TryGetValue(name, out var v) && v;
    public void SetTrigger(string name) { }
}
