// Stands in for Spine.AnimationState and Spine.Skeleton: nothing is animated or drawn.
namespace Spine;

public class AnimationState
{
	public float TimeScale = 1f;

	public void SetAnimation(int trackIndex, string animationName, bool loop) { }
}

public class Skeleton
{
	public void SetSkin(string skinName) { }
	public void SetSlotsToSetupPose() { }
}
