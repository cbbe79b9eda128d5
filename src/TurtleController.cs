/*
 * On start, gives the attached Spine skeleton a random playback speed between SpeedAdjustment.x
 * and SpeedAdjustment.y.
 */
using Spine.Unity;
using UnityEngine;

public class TurtleController : MonoBehaviour
{
    private SkeletonAnimation _skeleton;

    public Vector2 SpeedAdjustment = new Vector2(0.15f, 0.25f);

    private void Start()
    {
        _skeleton = GetComponent<SkeletonAnimation>();

        if(_skeleton == null)
        {
            return;
        }

        _skeleton.timeScale = Random.Range(SpeedAdjustment.x, SpeedAdjustment.y);
    }
}
