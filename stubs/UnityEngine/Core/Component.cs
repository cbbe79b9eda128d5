// Stands in for UnityEngine.Component: a part attached to a GameObject.
namespace UnityEngine;

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }

	internal override bool IsDoomed => base.IsDoomed || gameObject.IsDoomed;

	public bool CompareTag(string tag) => gameObject.tag == tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}
