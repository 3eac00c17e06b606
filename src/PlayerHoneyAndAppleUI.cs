/*
 * Shows the honey and apple counts from ItemManager. It refreshes on enable and on any
 * ItemCountChangeEvent for either item. The listener is registered from Awake until OnDestroy, so
 * changes are caught while the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHoneyAndAppleUI : MonoBehaviour {

    public Text textHoney;
    public Text textApple;

    void Awake()
    {
        GameEventDispatcher.addListener(typeof(ItemCountChangeEvent).Name, OnItemCountChangeEvent);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(typeof(ItemCountChangeEvent).Name, OnItemCountChangeEvent);
    }

    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        textHoney.text = ItemManager.instance.GetItem((int)ItemID.Honey).Count.ToString();
        textApple.text = ItemManager.instance.GetItem((int)ItemID.Apple).Count.ToString();
    }

    public void OnClickAdd()
    {
        // Opens the pet-food shop.
        PetFoodShopUI.Show();
    }

    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        if (e.itemId == ItemID.Honey || e.itemId == ItemID.Apple)
        {
            Refresh();
        }
    }
}
