/*
 * Hides the banner image at start, then, once GameController reports the game started, shows it
 * after a random 1.5 to 3 second delay; Started makes this happen once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour
{
    public bool Started;

    public Image Banner;

    private void Start()
    {
        Banner.enabled = false;
    }

    private void Update()
    {
        if (!Started && GameController.Instance.Started)
        {
            Started = true;
            StartCoroutine(Showbanner());
        }
    }

    private IEnumerator Showbanner()
    {
        yield return new WaitForSeconds(Random.Range(1.5f, 3f));
        Banner.enabled = true;
    }
}
