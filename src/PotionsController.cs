/*
 * Singleton managing the green potion, yellow potion and shield during a run. Each Use method
 * checks the inventory count, reports the use to MissionsController, decrements and saves the
 * inventory, and refreshes its label. The potions also start a countdown that Update runs down
 * each frame while driving the button's fill circle, scale and frame. StaminaController reads
 * CurrentGreenPotionTime to make swims free and tint its bars, and the octopus reads it for
 * particle colour.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PotionsController : MonoBehaviour
{
    public static PotionsController Instance;

    private void Awake()
    {
        // The first instance becomes the singleton and fills the three count labels from the
        // inventory; any later copy destroys its GameObject.
        if (Instance == null)
        {
            Instance = this;
            GreenAmount.text = "" + InventoryManager.Instance.GreenPotion;
            ShieldAmount.text = "" + InventoryManager.Instance.Shield;
            YellowAmount.text = "" + InventoryManager.Instance.YellowPotion;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public float GreenPotionTime;

    public float CurrentGreenPotionTime;

    public float YellowPotiontime;

    public float CurrentYellowPotionTime;

    public Button GreenPotionButton;

    public Button YellowPotionButton;
    
    public bool GreenBig;

    public bool YellowBig;

    public Image GreenCircle;

    public Image YellowCircle;

    public GameObject GreenFrame;

    public GameObject YellowFrame;

    public Text GreenAmount;

    public Text YellowAmount;

    public Text ShieldAmount;

    void Update()
    {
        // While either potion is running, both potion buttons are disabled. Only one timed effect
        // can be active at a time, and neither can be restarted early.
        if ((CurrentGreenPotionTime > 0f) || (CurrentYellowPotionTime > 0f))
        {
            GreenPotionButton.enabled = false;
            YellowPotionButton.enabled = false;
        }
        else
        {
            GreenPotionButton.enabled = true;
            YellowPotionButton.enabled = true;
        }

        if (CurrentGreenPotionTime > 0f)
        {
            CurrentGreenPotionTime -= Time.deltaTime;
            // The fill shows the fraction remaining; with GreenPotionTime 10 and 4 seconds left,
            // it is 0.4.
            GreenCircle.fillAmount = Mathf.InverseLerp(0, GreenPotionTime, CurrentGreenPotionTime);

            // GreenBig makes the grow tween and frame toggle fire once when the effect starts, and
            // the shrink once when it ends, rather than on every frame.
            if (!GreenBig)
            {
                GreenBig = true;
                GreenPotionButton.transform.DOScale(Vector3.one * 1.2f, .5f);
                GreenFrame.SetActive(true);
            }
        }
        else
        {
            if (GreenBig)
            {
                GreenBig = false;
                GreenPotionButton.transform.DOScale(Vector3.one, .5f);
                GreenFrame.SetActive(false);
            }
        }

        if (CurrentYellowPotionTime > 0f)
        {
            CurrentYellowPotionTime -= Time.deltaTime;
            YellowCircle.fillAmount = Mathf.InverseLerp(0, YellowPotiontime, CurrentYellowPotionTime);

            if (!YellowBig)
            {
                YellowBig = true;
                YellowPotionButton.transform.DOScale(Vector3.one * 1.2f, .5f);
                YellowFrame.SetActive(true);
            }
        }
        else
        {
            if (YellowBig)
            {
                YellowBig = false;
                YellowPotionButton.transform.DOScale(Vector3.one, .5f);
                YellowFrame.SetActive(false);
            }
        }
    }

    public void UseGreenPotion()
    {
        if (InventoryManager.Instance.GreenPotion < 1)
        {
            return;
        }

        MissionsController.ItemUsed(ItemType.GreenPotion);
        
        SoundController.PlaySfx("green_potion_use");
        InventoryManager.Instance.GreenPotion--;
        InventoryManager.Instance.SaveInfo();
        GreenAmount.text = "" + InventoryManager.Instance.GreenPotion;

        CurrentGreenPotionTime = GreenPotionTime;

        // The bars are redrawn now so they switch to the green sprite at once.
        StaminaController.Instance.UpdateBars();
    }

    public void UseShield()
    {
        // A shield is refused while the octopus still carries one, so no stock is spent.
        if ((!GameController.Instance.OctopusController.CanUseShield) || (InventoryManager.Instance.Shield < 1))
        {
            return;
        }

        MissionsController.ItemUsed(ItemType.Shield);
        
        SoundController.PlaySfx("shield_use");
        GameController.Instance.OctopusController.UseShield();
        InventoryManager.Instance.Shield--;
        ShieldAmount.text = "" + InventoryManager.Instance.Shield;
        InventoryManager.Instance.SaveInfo();
    }
    
    public void UseYellowPotion()
    {
        if (InventoryManager.Instance.YellowPotion < 1)
        {
            return;
        }
        
        MissionsController.ItemUsed(ItemType.YellowPotion);
        
        GameController.Instance.OctopusController.SprayInk();
        SoundController.PlaySfx("yellow_potion_use");
        InventoryManager.Instance.YellowPotion--;
        InventoryManager.Instance.SaveInfo();
        YellowAmount.text = "" + InventoryManager.Instance.YellowPotion;

        CurrentYellowPotionTime = YellowPotiontime;
    }
}
