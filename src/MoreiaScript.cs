/*
 * Records its start position, then loops forever. Each unpaused cycle plays the attack animation,
 * tweens X by MoveAmount over MoveTime (toward negative X unless Left is set), tweens back over
 * MoveTime, then rests for CooldownTime. While paused, it rechecks every half second.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class MoreiaScript : MonoBehaviour
{
    public Vector3 StartPos;

    public float MoveTime;

    public float MoveAmount;

    public float CooldownTime;

    public bool Left;

    public SkeletonAnimation Animation;

    private void Start()
    {
        StartPos = transform.position;
        StartCoroutine(Seq());
    }

    private IEnumerator Seq()
    {
        while (true)
        {
            if (GameController.Instance.Paused)
            {
                yield return new WaitForSeconds(0.5f);
                continue;
            }

            Animation.state.SetAnimation(0, "attack", false);

            transform.DOMoveX(!Left ? StartPos.x - MoveAmount : StartPos.x + MoveAmount, MoveTime);

            yield return new WaitForSeconds(MoveTime);

            transform.DOMoveX(StartPos.x, MoveTime);

            yield return new WaitForSeconds(MoveTime + CooldownTime);
        }
    }
}
