/*
 * Enemy that sleeps with its MoveTransform disabled and casts a 100-unit ray along its right axis
 * from YOffset below its position on each unpaused frame. When the ray hits OctopusLayer, it
 * punches its scale, hides the sleeping eye, and after WaitTime swaps to the Spine sprite and
 * starts moving. Horizontal speed is negated when Right is false.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EspadaController : MonoBehaviour
{
    public LayerMask OctopusLayer;
    public float WaitTime;
    private MoveTransform _move;

    public MoveTransform Move => _move ?? (_move = GetComponent<MoveTransform>());

    public SpriteRenderer SpineRenderer;

    public Sprite Spine;

    public GameObject SleepingEye;

    public float YOffset;

    public bool Attacking;

    private void Start()
    {
        Move.enabled = false;
    }

    private void Update()
    {
        if (Attacking)
        {
            return;
        }

        if (GameController.Instance.Paused)
        {
            return;
        }

        var origin = transform.position;
        origin.y -= YOffset;
        var hit = Physics2D.Raycast(origin, transform.right, 100f, OctopusLayer);

        if (hit.collider != null)
        {
            StartCoroutine(Attack());
        }
    }

    private IEnumerator Attack()
    {
        transform.DOPunchScale(transform.localScale.x * Vector3.one * 0.5f, 0.3f, 10, 0.3f);
        // This is set on the first frame of the attack, so Update returns early and never starts a
        // second attack coroutine.
        Attacking = true;
        SleepingEye.SetActive(false);
        yield return new WaitForSeconds(WaitTime);
        SpineRenderer.sprite = Spine;
        Move.enabled = true;
        if (!Right)
        {
            Move.MoveSpeed.x *= -1;
        }
    }

    public bool Right;
}
