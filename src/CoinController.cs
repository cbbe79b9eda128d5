/*
 * Coin pickup: a Player-tagged trigger plays a sound, adds one to the run's collected coins and
 * destroys the coin. Coins more than 12 units below the camera destroy themselves.
 */
using UnityEngine;

public class CoinController : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        var cameraPos = GameController.Instance.MainCamera.transform.position;
        var dist = cameraPos.y - transform.position.y;
        if (dist > 12f)
        {
            Destroy(gameObject);
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            SoundController.PlaySfx("coin_catch");
            GameController.Instance.CollectedCoins++;
            Destroy(this.gameObject);
        }
    }
}
