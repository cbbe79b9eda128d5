/*
 * After the game starts and while it is unpaused, climbs at 2 units per second whenever it sits
 * more than 11.5 units below the main camera, so it trails behind.
 */
using UnityEngine;

public class KrakenController : MonoBehaviour
{
    public Camera Camera => Camera.main;

    private void Start()
    {
    }

    private void Update()
    {
        if (!GameController.Instance.Started || GameController.Instance.Paused)
        {
            return;
        }

        var cameraPos = Camera.transform.position;
        var distY = cameraPos.y - transform.position.y;
        if (distY > 11.5f)
        {
            transform.Translate(new Vector3(0, 2f * Time.deltaTime, 0));
        }
    }
}
