using UnityEngine;

/// <summary>
/// Keeps the aim line drawn from LineBase to LinePoint.
/// </summary>
public class inpulseLineController : MonoBehaviour
{
    public Transform LineBase;

    public Transform LinePoint;

    public LineRenderer Line;

    private void LateUpdate()
    {
        Line.SetPosition(0, LineBase.position);
        Line.SetPosition(1, LinePoint.position);
    }
}
