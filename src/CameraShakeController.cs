/*
 * Jitters its object's local position at random in x and y for a given time, then puts it back at
 * the position it recorded on Awake. A new shake stops the one running first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the main camera and shakes its local position around where it rests.
/// </summary>
public class CameraShakeController : MonoBehaviour
{
    private const float Strength = 0.3f;

    private Vector3 _rest;

    private void Awake()
    {
        _rest = transform.localPosition;
    }

    public static void ShakeCamera(float duration)
    {
        var mainCamera = Camera.main;
        // If there is no main camera, or the main camera has no shaker on it, the call does
        // nothing.
        if (mainCamera == null)
        {
            return;
        }

        var shaker = mainCamera.GetComponent<CameraShakeController>();
        if (shaker == null)
        {
            return;
        }

        shaker.StopAllCoroutines();
        shaker.StartCoroutine(shaker.Shake(duration));
    }

    private IEnumerator Shake(float duration)
    {
        for (var time = 0f; time < duration; time += Time.deltaTime)
        {
            // Each frame takes a new offset from the rest point, up to 0.3 units on each axis. The
            // offset is not built on the last frame's.
            transform.localPosition = _rest + new Vector3(Random.Range(-Strength, Strength), Random.Range(-Strength, Strength), 0f);
            yield return null;
        }

        transform.localPosition = _rest;
    }
}
