// Stands in for UnityEngine.ScriptableObject: a data asset outside any scene.
namespace UnityEngine;

public class ScriptableObject : Object
{
}
