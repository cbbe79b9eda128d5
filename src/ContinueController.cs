/*
 * Continue prompt shown when a run ends, offering a rewarded video or a pearl-priced potion. Show
 * enables the dim filter, animates the panel in and calls SetMainOption, which picks the layout
 * from CanUseVideo and CanUsePotion. If neither is possible it hides itself and asks
 * GameController to check the result. UseVideo and UsePotion are the two exits: the video marks
 * itself used, and the potion asks for confirmation through AlertController before charging pearls
 * and calling GameOver.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ContinueController : MonoBehaviour
{
    public bool UsedVideo;
    
    public int TimesUsedPotion;

    public bool CanUseVideo => AdsController.Instance.ReadyToPlay && !UsedVideo;

    public bool CanUsePotion
    {
        get
        {
            // The price doubles with each use and is capped at three uses, so it is 2, then 4,
            // then 8 pearls.
            var price = (int) Mathf.Pow(2, TimesUsedPotion + 1);
            return InventoryManager.Instance.Pearl >= price && TimesUsedPotion < 3;
        }
    }

    public bool CanContinue => CanUseVideo || CanUsePotion;

    public GameObject VideoOption;

    public Button VideoButton;

    public Image VideoTimerFill;

    public float VideoTimer;


    private AnimatedItemsUIController _uiController;

    public AnimatedItemsUIController UiController =>
        _uiController ?? (_uiController = GetComponent<AnimatedItemsUIController>());

    private Image _blackFilter;

    public Image BlackFilter => _blackFilter ?? (_blackFilter = GetComponent<Image>());

    private Sprite _potionSprite;

    public void Start()
    {
        // The original potion sprite is cached here so that SetMainOption can restore it after
        // showing GrayPotion.
        _potionSprite = SmallPotionOption.sprite;
        Hide();
    }

    public void Show()
    {
        BlackFilter.enabled = true;
        UiController.ShowAnimated();
        SetMainOption();
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        BlackFilter.enabled = false;
        UiController.HideNormal();
    }

    public Image SmallPotionOption;

    public Sprite GrayPotion;

    public GameObject SmallPotionAmountHolder;

    public Text SmallPotionAmount;


    public GameObject PotionOption;

    public Text PotionAmount;

    public void SetMainOption()
    {
        // Video takes priority, with the potion as a small secondary option. The full potion
        // option appears only when no video is available, and with neither option the prompt
        // closes.
        if (CanUseVideo)
        {
            PotionOption.SetActive(false);
            VideoOption.SetActive(true);
            // Killing old tweens first stops an earlier countdown from running alongside this one
            // and later firing its completion.
            VideoTimerFill.DOKill();
            VideoTimerFill.fillAmount = 1;
            VideoButton.interactable = true;
            VideoOption.transform.localScale = Vector3.one;
            VideoOption.transform.rotation = Quaternion.identity;

            // Stopping before starting keeps a shake left over from a previous prompt from
            // stacking with the new one.
            var fb = VideoOption.GetComponent<FacebookTremidinha>();
            fb.StopAllCoroutines();
            fb.StartCoroutine(fb.Tremidinha());
            // When the fill reaches zero, the video button locks and the shake stops, leaving the
            // option unscaled and unrotated.
            VideoTimerFill.DOFillAmount(0, VideoTimer).SetEase(Ease.Linear).OnComplete(() =>
            {
                VideoButton.interactable = false;
                VideoOption.GetComponent<FacebookTremidinha>().StopAllCoroutines();
                VideoOption.transform.localScale = Vector3.one;
                VideoOption.transform.rotation = Quaternion.identity;
            });
            // An earlier prompt may have grayed or hidden the small option.
            SmallPotionOption.gameObject.SetActive(true);
            if (CanUsePotion)
            {
                SmallPotionOption.sprite = _potionSprite;
                SmallPotionAmountHolder.SetActive(true);
                SmallPotionAmount.text = "" + (int) Mathf.Pow(2, TimesUsedPotion + 1);
            }
            else
            {
                SmallPotionOption.sprite = GrayPotion;
                SmallPotionAmountHolder.SetActive(false);
            }
        }
        else if (CanUsePotion)
        {
            VideoOption.SetActive(false);
            SmallPotionOption.gameObject.SetActive(false);
            PotionOption.SetActive(true);
            PotionAmount.text = "" + (int) Mathf.Pow(2, TimesUsedPotion + 1);
        }
        else
        {
            Hide();
            GameController.Instance.CheckShowResult();
        }
    }

    public void UseVideo()
    {
        // After this, CanUseVideo stays false until UsedVideo is cleared.
        UsedVideo = true;
        SoundController.PlaySfx("botao_watch_video");
        Hide();
    }

    public void UsePotion()
    {
        // The price is fixed before the dialog opens and captured by the confirm callback, so the
        // amount charged matches the amount shown.
        var price = (int) Mathf.Pow(2, TimesUsedPotion + 1);
        if ((InventoryManager.Instance.Pearl < price) || (!CanUsePotion))
        {
            return;
        }

        var body = LanguageController.Instance.ActualLanguage.ContinuePearlModal.Body;
        body = LanguageController.Instance.ActualLanguage.FormatAmountText(body, price);

        AlertController.Instance.SetTitle(LanguageController.Instance.ActualLanguage.ContinuePearlModal.Title)
            .SetBody(body)
            .SetConfirmButton(LanguageController.Instance.ActualLanguage.ContinuePearlModal.Confirm, () =>
            {
                SoundController.PlaySfx("confirm");
                // Confirming spends and saves the pearls, counts the use and hides the prompt
                // before GameOver runs. Cancelling changes nothing.
                InventoryManager.Instance.Pearl -= price;
                InventoryManager.Instance.SaveInfo();
                TimesUsedPotion++;
                Hide();
                GameController.Instance.GameOver();
            })
            .SetCancelButton(LanguageController.Instance.ActualLanguage.ContinuePearlModal.Cancel)
            .Show();
    }
}
