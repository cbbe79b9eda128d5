using DG.Tweening;
using Ez.Msg;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the missions panel, showing the mission whose logic object is Reference.
/// </summary>
public class MissionHolder : MonoBehaviour
{
    public GameObject Reference;

    public Text Description;

    public GameObject Completed;

    public void UpdateUI()
    {
        if (Reference == null)
        {
            return;
        }

        Description.text = Reference.Request<IMissionController, string>(a => a.GetDescription(), "");
        Completed.SetActive(Reference.Request<IMissionController, bool>(a => a.CheckFinished(), false));
    }

    public void CompleteAnimation()
    {
        DOTween.Kill(transform);
        transform.localScale = Vector3.one;
        transform.DOPunchScale(Vector3.one * 0.3f, 0.4f, 10, 0.6f);
    }
}
