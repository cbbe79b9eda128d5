/*
 * End-of-run results panel. Show reads the run's coins, chooses the new-best or regular score view
 * and hides the coin-doubling offer when it cannot apply. It then starts both counters at zero and
 * scrambles them to their final values after a second. SucessDoubleCoins doubles the pending
 * amount, and FinishResult pays it into the inventory once and plays the collect effect.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultController : MonoBehaviour
{
    public CameraSpeedController CameraRef;
    public CollectingEffectController CollectEffect;

    public int MinCoinToDouble;

    public int CoinsToAdd;
    public Text CollectedAmount;

    public Text MetersAmount;

    private AnimatedItemsUIController _uiController;

    public AnimatedItemsUIController UiController =>
        _uiController ?? (_uiController = GetComponent<AnimatedItemsUIController>());

    private Image _blackFilter;

    public Image BlackFilter => _blackFilter ?? (_blackFilter = GetComponent<Image>());

    public GameObject CoinsCollected;
    public GameObject DoubleCoins;

    public void Start()
    {
        BlackFilter.enabled = false;
        UiController.HideNormal();
    }

    public void Show()
    {
        CoinsToAdd = GameController.Instance.CollectedCoins;
        
        var highScore = PlayerPrefs.GetInt("highscore");

        // The run counts as a new best when the stored highscore equals the camera's whole-number
        // height; otherwise the previous best is displayed.
        var isNew = highScore == (int)CameraRef.CamY;

        HighScore.SetActive(isNew);
        RegularScore.SetActive(!isNew);

        if (!isNew)
        {
            HighScoreText.text = "" + highScore;
        }
        
        BlackFilter.enabled = true;
        UiController.ShowAnimated();
        // Without the doubling offer, the coin panel snaps to the centre immediately;
        // UseDuplicateCoins instead slides it there over 0.5 seconds.
        if (!CanDoubleCoins())
        {
            DoubleCoins.SetActive(false);
            var rect = CoinsCollected.transform as RectTransform;
            if (rect != null)
            {
                rect.anchoredPosition = Vector2.zero;
            }
        }

        CollectedAmount.text = "0";
        MetersAmount.text = "0";

        StartCoroutine(ShuffleText());
    }

    private bool CanDoubleCoins()
    {
        return CoinsToAdd >= MinCoinToDouble && AdsController.Instance.ReadyToPlay;
    }

    public void UseDuplicateCoins()
    {
        DoubleCoins.SetActive(false);
        var rect = CoinsCollected.transform as RectTransform;
        if (rect != null)
        {
            rect.DOAnchorPos(Vector2.zero, 0.5f);
        }
    }

    public void SucessDoubleCoins()
    {
        // Gold is credited from CoinsToAdd only in FinishResult, so doubling counts only if it
        // happens first.
        CoinsToAdd *= 2;
        CollectedAmount.DOText(CoinsToAdd + "", 2, true, ScrambleMode.Numerals);
    }

    public IEnumerator ShuffleText()
    {
        yield return new WaitForSeconds(1f);
        CollectedAmount.DOText(CoinsToAdd + "", 1, true, ScrambleMode.Numerals);
        MetersAmount.DOText(((int)CameraRef.transform.position.y) + "", 1, true, ScrambleMode.Numerals);
        
    }

    private bool _finished;
    public GameObject HighScore;
    public GameObject RegularScore;
    public Text HighScoreText;
    public Image FacebookButtonImage;

    public void FinishResult()
    {
        // _finished limits the payout to once per controller, even if the finish action fires
        // repeatedly.
        if (_finished)
        {
            return;
        }

        _finished = true;
        InventoryManager.Instance.Gold += CoinsToAdd;
        InventoryManager.Instance.SaveInfo();
        CollectEffect.CollectItem(CoinsToAdd);
    }
}
