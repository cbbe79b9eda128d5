using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the inventory's gold and counts it up when coins are collected.
/// </summary>
public class CollectingEffectController : MonoBehaviour
{
    private const float CountTime = 1.5f;

    public Text GoldText;

    public ParticleSystem Particles;

    private void Start()
    {
        GoldText.text = "" + InventoryManager.Instance.Gold;
    }

    /// <summary>
    /// Called after the amount was added to the inventory, so the count runs from the old total.
    /// </summary>
    public void CollectItem(int amount)
    {
        Particles.Play();
        StopAllCoroutines();
        var total = InventoryManager.Instance.Gold;
        StartCoroutine(CountRoutine(total - amount, total));
    }

    private IEnumerator CountRoutine(int from, int to)
    {
        for (var time = 0f; time < CountTime; time += Time.deltaTime)
        {
            GoldText.text = "" + (int)Mathf.Lerp(from, to, time / CountTime);
            yield return null;
        }

        GoldText.text = "" + to;
    }
}
