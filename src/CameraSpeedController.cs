using UnityEngine;

/// <summary>
/// Moves the camera rig up during a run: at Speed, and faster when the octopus swims more than
/// FollowOffset above the view's centre. It never goes down.
/// </summary>
public class CameraSpeedController : MonoBehaviour
{
    public float Speed;

    public float FollowOffset;

    public float CamY => transform.position.y;

    private void Update()
    {
        var game = GameController.Instance;
        if (!game.Started || game.Paused)
        {
            return;
        }

        var pos = transform.position;
        var follow = game.OctopusController.transform.position.y - FollowOffset;
        pos.y = Mathf.Max(pos.y + Speed * Time.deltaTime, follow);
        transform.position = pos;
    }
}
