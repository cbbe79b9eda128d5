/*
 * Kills any Player-tagged colliding object through Die(true), bypassing its shield and
 * invincibility.
 */
using UnityEngine;

public class DeathController : MonoBehaviour
{
    public void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            coll.gameObject.GetComponent<OctopusController>().Die(true);
        }
    }
}
