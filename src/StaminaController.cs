/*
 * Singleton stamina meter. Each swim through Swin spends one point, and Update regains one point
 * every StaminaRegenTime seconds up to MaxStamina, which is read from the inventory in Awake.
 * Every Swin resets the countdown, and UpdateBars redraws the bar sprites and colours whenever the
 * value changes. While PotionsController reports an active green potion, swims refill stamina and
 * the bars use the green sprite.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StaminaController : MonoBehaviour
{
    public static StaminaController Instance;

    public Sprite NormalStamina;

    public Sprite GreenStamina;

    public Sprite BlueStamina;

    public Image[] StaminaBars;
    public Image[] BackStamina;

    public int MaxStamina;

    private int _currentStamina;

    public int CurrentStamina
    {
        get => _currentStamina;
        // Every assignment is clamped to the range 0 to MaxStamina.
        set => _currentStamina = Mathf.Clamp(value, 0, MaxStamina);
    }

    public float StaminaRegenTime;

    public float CurrentRegenTime;

    public bool CanSwin => CurrentStamina > 0;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            MaxStamina = InventoryManager.Instance.Stamina;
            for (var i = 0; i < BackStamina.Length; i++)
            {
                var image = BackStamina[i];
                var color = image.color;
                // Back slots below MaxStamina are opaque and the rest half transparent; with
                // MaxStamina 3 and five slots, slots 0 to 2 get alpha 1 and slots 3 and 4 get 0.5.
                color.a = (MaxStamina > i ? 1f : 0.5f);
                BackStamina[i].color = color;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        CurrentStamina = MaxStamina;
        UpdateBars();
    }

    public Color ActiveColor;

    public Color LoadingColor;

    private void Update()
    {
        if (GameController.Instance.Paused)
        {
            return;
        }

        if (CurrentStamina < MaxStamina)
        {
            CurrentRegenTime -= Time.deltaTime;

            if (CurrentRegenTime <= 0f)
            {
                CurrentStamina++;
                CurrentRegenTime = StaminaRegenTime;
                UpdateBars();
            }
        }

        if (CurrentStamina != MaxStamina)
        {
            // The bar at index CurrentStamina is the next to refill and fills as the countdown
            // runs out; with StaminaRegenTime 2 and 0.5 seconds left, it shows 0.75.
            StaminaBars[CurrentStamina].fillAmount = Mathf.InverseLerp(StaminaRegenTime, 0, CurrentRegenTime);
        }
    }

    public void Swin()
    {
        if (!CanSwin)
        {
            return;
        }

        CurrentStamina--;

        // During a green potion a swim costs nothing, because stamina returns to full. Every swim
        // restarts the regen countdown.
        if (PotionsController.Instance.CurrentGreenPotionTime > 0f)
        {
            CurrentStamina = MaxStamina;
        }

        CurrentRegenTime = StaminaRegenTime;
        UpdateBars();
    }

    public void NoStamina()
    {
        StartCoroutine(NoStaminaRoutine());
    }

    IEnumerator NoStaminaRoutine()
    {
        DOTween.Kill(gameObject.transform);
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.DOPunchScale(Vector3.one * .5f, .4f, 10, .6f);
        for (int i = 0; i < BackStamina.Length; i++)
        {
            // Only unlocked slots flash red, then fade back to white after half a second.
            if(MaxStamina > i)
                BackStamina[i].DOColor(Color.red, .1f);
        }

        yield return new WaitForSeconds(.5f);

        for (int i = 0; i < BackStamina.Length; i++)
        {
            if(MaxStamina > i)
                BackStamina[i].DOColor(Color.white, .2f);
        }
        
        gameObject.transform.localScale = Vector3.one;
    }

    public void UpdateBars()
    {
        if (PotionsController.Instance.CurrentGreenPotionTime > 0f)
        {
            foreach (var stamina in StaminaBars)
            {
                stamina.sprite = GreenStamina;
            }
        }
        else
        {
            foreach (var stamina in StaminaBars)
            {
                stamina.sprite = NormalStamina;
            }
        }

        for (int i = 0; i < StaminaBars.Length; i++)
        {
            var staminaImage = StaminaBars[i];
            // Bars below CurrentStamina show full in ActiveColor; the rest are empty in
            // LoadingColor until Update fills the next one.
            var active = CurrentStamina > i;
            staminaImage.fillAmount = active ? 1 : 0;
            staminaImage.color = (active ? ActiveColor : LoadingColor);
        }
    }
}
