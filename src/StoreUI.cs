/*
 * Shows the store panel's new-player gift button only while the charge tagged "newPlayerGift"
 * exists and has no successful payment; Awake registers the static instance and checks once.
 */
using UnityEngine;

/// <summary>The store panel; its new-player gift button shows until that gift has been bought.</summary>
public class StoreUI : MonoBehaviour
{
    public const string Name = "StorePanel";
    public const string NewPlayerGiftTag = "newPlayerGift";
    public static StoreUI instance;

    public GameObject objNewPlayerGift;

    void Awake()
    {
        instance = this;
        RefreshNewPlayerGif();
    }

    void OnDestroy()
    {
        // Clears the static only if it still points here, so a newer panel's registration
        // survives.
        if (instance == this) instance = null;
    }

    public void RefreshNewPlayerGif()
    {
        ChargeItem gift = PaymentManager.instance.FindChargeItemByTag(NewPlayerGiftTag);
        // Only the gift's first charge is checked.
        objNewPlayerGift.SetActive(gift != null && PaymentManager.instance.GetPaySuccessTimes(gift.content[0].chargeId) == 0);
    }
}
