/*
 * Scrolls the background down at MoveSpeed per second, at half speed while a yellow potion runs,
 * and stops once Ref rises above y 550.
 */
using UnityEngine;

public class BackgroundMoveController : MonoBehaviour {

	public float MoveSpeed;
	public CameraSpeedController Ref;

	void Update () {
		if (!GameController.Instance.Started || GameController.Instance.Paused || Ref.transform.position.y > 550)
			return;

		var speed = PotionsController.Instance.CurrentYellowPotionTime > 0 ? -(MoveSpeed / 2) : -MoveSpeed;
		this.transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
	}
}
