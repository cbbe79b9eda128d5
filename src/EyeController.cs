using UnityEngine;

public class EyeController : MonoBehaviour
{
    private void Start()
    {
    }

    /// <summary>
    /// Turns the eye to face the octopus; the -90 makes the sprite's up axis point at the target,
    /// not its right axis.
    /// </summary>
    private void Update()
    {
        var target = GameController.Instance.OctopusController.transform.position;
        var Pos = target - transform.position;
        var Rot = Mathf.Atan2(Pos.y, Pos.x) * Mathf.Rad2Deg - 90;
        transform.rotation = Quaternion.Euler(0, 0, Rot);
    }
}
