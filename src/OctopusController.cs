/*
 * Player character moved by a Rigidbody2D. ApplyForce launches it along the swipe direction.
 * Update brings slow motion to rest, turns it toward its velocity, draws the aim line during a
 * swipe and mirrors the body by facing. Die consumes a shield or respects the invincibility timer
 * unless the kraken flag is set, and otherwise triggers game over; Undie restores the body and
 * physics.
 */
using System;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class OctopusController : MonoBehaviour
{
  private Rigidbody2D _rigidbody2D;

  public Rigidbody2D Rigidbody2D => _rigidbody2D ?? (_rigidbody2D = GetComponent<Rigidbody2D>());

  public bool Dead;

  private bool _moving;

  public bool Moving
  {
    get => _moving;
    set
    {
      // Only the change from moving to still calls FinishedMoving, so the idle loop is set once
      // per stop and not on every still frame.
      if (value != _moving && value == false)
      {
        FinishedMoving();
      }

      _moving = value;
    }
  }

  public Transform Body;

  public SkeletonAnimation SkeletonAnimator;

  public ParticleSystem Particles;

  public ParticleSystem TintSystem;

  public float InvencibleTime;

  public GameObject ShieldPrefab;

  private GameObject _shield;

  public bool CanUseShield => _shield == null;

  public inpulseLineController LineController;

  public SpriteRenderer SemiCircle;

  public CircleCollider2D TriggerCollider;

  public void UpdateSkin()
  {
    SkeletonAnimator.Skeleton.SetSkin(InventoryManager.Instance.Skin);
    SkeletonAnimator.Skeleton.SetSlotsToSetupPose();
  }

  public void UseShield()
  {
    if (_shield == null)
    {
      // The shield is parented to the octopus and grows from zero to its prefab scale. While
      // _shield is non-null, a second shield is refused and the next non-kraken hit is absorbed.
      _shield = Instantiate(ShieldPrefab, transform.position, Quaternion.identity, transform);

      var scale = _shield.transform.localScale;
      _shield.transform.localScale = Vector3.zero;
      _shield.transform.DOScale(scale, 1f).SetEase(Ease.InOutElastic);
    }
  }

  private void Update()
  {
    if (Dead || GameController.Instance.Paused)
    {
      var pos = transform.position;
      LineController.LineBase.position = pos;
      LineController.Line.enabled = false;
      SemiCircle.enabled = false;

      return;
    }

    if (InvencibleTime > 0f)
    {
      InvencibleTime -= Time.deltaTime;
    }

    // Speeds at or below 1 snap to zero, so with the 0.1 threshold below, Moving effectively means
    // a speed above 1.
    if (Rigidbody2D.velocity.magnitude <= 1f)
    {
      Rigidbody2D.velocity = Vector2.zero;
    }

    Moving = Math.Abs(Rigidbody2D.velocity.magnitude) > 0.1;

    if (Moving)
    {
      transform.up = Vector3.Lerp(transform.up, Rigidbody2D.velocity, 0.1f);
    }

    if (GameController.Instance.Swiping)
    {
      transform.up = GameController.Instance.SwipeDirection;

      LineController.Line.enabled = true;
      SemiCircle.enabled = true;
      var pos = transform.position;
      LineController.LineBase.position = pos;

      // The aim line grows with the swipe and caps at 5 units. A swipe of magnitude 3 gives 15,
      // InverseLerp gives 0.5 and the point sits 2.5 units out; magnitudes of 6 or more reach 5.
      var velocity = GameController.Instance.SwipeDirection * 5f;
      var distanceDrag = Mathf.InverseLerp(0f, 30f, velocity.magnitude);
      velocity = velocity.normalized * Mathf.Lerp(0, 5f, distanceDrag);
      LineController.LinePoint.position = pos + velocity;
    }
    else
    {
      var pos = transform.position;
      LineController.LineBase.position = pos;
      LineController.Line.enabled = false;
      SemiCircle.enabled = false;
    }

    var angle = transform.rotation.eulerAngles;

    var scale = Body.localScale;

    // Z rotations in (0, 180] keep scale.x at 1; all others, including exactly 0 when pointing
    // straight up, mirror the body to -1.
    if (angle.z <= 180f && angle.z > 0f)
    {
      scale.x = 1;
    }
    else
    {
      scale.x = -1;
    }

    Body.localScale = scale;
  }

  public void NoStamina()
  {
    CameraShakeController.ShakeCamera(.5f);
  }

  public void ApplyForce()
  {
    if (!GameController.Instance.Started)
    {
      GameController.Instance.StartGame();
    }

    if (StaminaController.Instance != null)
    {
      StaminaController.Instance.Swin();
    }

    SoundController.PlaySfx("swim");

    if (PotionsController.Instance.CurrentGreenPotionTime > 0f)
    {
      var main = Particles.main;
      var startColor = main.startColor;
      startColor.color = Color.green;
      main.startColor = startColor;
    }
    else
    {
      var main = Particles.main;
      var startColor = main.startColor;
      startColor.color = Color.white;
      main.startColor = startColor;
    }

    Particles.Play();
    SkeletonAnimator.state.SetAnimation(0, "nadando", false);
    // Launch speed depends on frame time and is capped at 30. A swipe of magnitude 10 at deltaTime
    // 0.02 gives exactly 30, and anything faster is clamped.
    Rigidbody2D.velocity = GameController.Instance.SwipeDirection * 150f * Time.deltaTime;

    if (Rigidbody2D.velocity.magnitude > 30f)
    {
      Rigidbody2D.velocity = Rigidbody2D.velocity.normalized * 30f;
    }
  }

  public void FinishedMoving()
  {
    SkeletonAnimator.state.SetAnimation(0, "idle", true);
  }

  public void Die(bool kraken = false)
  {
    if (Dead)
    {
      return;
    }

    // Kraken deaths skip both the invincibility window and the shield.
    if (kraken == false && InvencibleTime > 0f)
    {
      return;
    }

    // The shield absorbs the hit, grants 2 seconds of invincibility and shakes the camera, and the
    // octopus stays alive.
    if (kraken == false && _shield != null)
    {
      InvencibleTime = 2f;
      CameraShakeController.ShakeCamera(1f);
      InventoryManager.Instance.SaveInfo();
      Destroy(_shield);
      _shield = null;

      return;
    }

    InventoryManager.Instance.SaveInfo();
    GameController.Instance.GameOver();
    SkeletonAnimator.GetComponent<MeshRenderer>().enabled = false;
    Dead = true;

    Body.gameObject.SetActive(false);
    StartCoroutine(DieRoutine());
  }

  public void Undie()
  {
    SkeletonAnimator.state.SetAnimation(0, "idle", true);
    SkeletonAnimator.GetComponent<MeshRenderer>().enabled = true;
    Dead = false;

    Body.gameObject.SetActive(true);
    // Clearing isKinematic hands the octopus back to physics, and it is pointed straight up again.
    Rigidbody2D.isKinematic = false;
    transform.up = Vector2.up;
  }

  private IEnumerator DieRoutine()
  {
    CameraShakeController.ShakeCamera(1);
    yield return new WaitForSeconds(1f);
  }

  public void OnCollisionEnter2D(Collision2D collision)
  {
    if (collision.gameObject.CompareTag("Enemy"))
    {
      Die();
    }
  }

  public void UpdateTriggerSize()
  {
    TriggerCollider.radius = 1.3f;
  }

  public void SprayInk()
  {
    TintSystem.Play();
  }
}
