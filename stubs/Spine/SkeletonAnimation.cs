// Stands in for Spine.Unity.SkeletonAnimation: a skeleton animation component that draws nothing.
namespace Spine.Unity;

public class SkeletonAnimation : UnityEngine.MonoBehaviour
{
	public float timeScale = 1f;
	// Each instance has its own runtime state and skeleton (Instantiate does not copy them).
	private readonly AnimationState _state = new AnimationState();
	private readonly Skeleton _skeleton = new Skeleton();

	public AnimationState state => _state;
	public Skeleton Skeleton => _skeleton;
}
