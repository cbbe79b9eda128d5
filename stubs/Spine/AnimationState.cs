// Stands in for Spine.AnimationState and Spine.Skeleton: they record the animations and the skin.
using System.Collections.Generic;

namespace Spine;

public class AnimationState
{
    private readonly Dictionary<int, string> _tracks = new Dictionary<int, string>();

    public float TimeScale = 1f;

    public void SetAnimation(int trackIndex, string animationName, bool loop) => _tracks[trackIndex] = animationName;
    // Stand-in: the animation last set on that track, or null.
    public string GetAnimationName(int trackIndex) => _tracks.TryGetValue(trackIndex, out var n) ? n : null;
}

public class Skeleton
{
    // Stand-in: the skin last set.
    public string SkinName { get; private set; }

    public void SetSkin(string skinName) => SkinName = skinName;
    public void SetSlotsToSetupPose() { }
}
