/*
 * Drops an anchor once the camera nears it. Within WarningDistance of CamY, a blinking warning
 * marker appears, pinned 3 units below the top of the screen at the anchor's x. Within
 * FallDistance, the marker hides and MoveTransform starts moving the anchor at FallSpeed.
 */
using UnityEngine;

public class AnchorController : MonoBehaviour
{
	public GameObject WarningObject;
	public MoveTransform Move;
	public float FallSpeed, WarningDistance, FallDistance;
	public bool Warning;

	public bool Blinking;
	public SpriteRenderer WarningRenderer;
	public float BlinkTime;
	private float _actualBlinkTime;

	void Start ()
	{
		WarningObject.SetActive(false);
		Move.enabled = false;
		_actualBlinkTime = BlinkTime;
	}
	
	void Update () {
		if (GameController.Instance.Paused || !GameController.Instance.Started)
			return;

		var dist = Mathf.Abs(transform.position.y - GameController.Instance.CameraRef.CamY);

		if (Warning)
		{
			if (dist < FallDistance)
			{
				Warning = false;
				Move.MoveSpeed.y = FallSpeed;
				Move.enabled = true;
				WarningObject.SetActive(false);
			}

			return;
		}

		// Once falling, the anchor never warns again.
		if (Move.enabled)
			return;

		if (dist < WarningDistance)
		{
			Warning = true;
			WarningObject.SetActive(true);
		}
	}

	public void LateUpdate()
	{
		// Applied every frame, so the renderer follows Blinking even while no warning is showing.
		WarningRenderer.enabled = Blinking;

		if (!Warning)
			return;

		if (GameController.Instance.Paused || !GameController.Instance.Started)
			return;
		
		var topLeft = GameController.Instance.MainCamera.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0f));

		WarningObject.transform.position = new Vector3(transform.position.x, topLeft.y - 3f, 0f);

		_actualBlinkTime -= Time.deltaTime;
		// Toggles once per BlinkTime; with 0.25, the marker flips four times a second.
		if (_actualBlinkTime <= 0)
		{
			Blinking = !Blinking;
			_actualBlinkTime = BlinkTime;
		}
	}
}
