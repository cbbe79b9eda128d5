/*
 * Each frame, rotates about Z so that its local up axis points at the octopus. Subtracting 90
 * degrees turns the right-based Atan2 angle into an up-based one.
 */
using UnityEngine;

public class EyeController : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        var target = GameController.Instance.OctopusController.transform.position;
        var direction = target - transform.position;
        var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
