using UnityEngine;

/// <summary>
/// Moves its object by MoveSpeed (world units per second) while the game is not paused.
/// </summary>
public class MoveTransform : MonoBehaviour
{
    public Vector3 MoveSpeed;

    private void Update()
    {
        if (GameController.Instance.Paused)
        {
            return;
        }

        transform.position += MoveSpeed * Time.deltaTime;
    }
}
