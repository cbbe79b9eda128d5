// Stands in for UnityEngine.Animator: plays nothing.
namespace UnityEngine;

public class Animator : Behaviour
{
	public void SetBool(string name, bool value) { }
	public void SetTrigger(string name) { }
}
