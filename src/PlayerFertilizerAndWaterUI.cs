/*
 * Shows the fertilizer and water counts from ItemManager. It refreshes on enable and on any
 * ItemCountChangeEvent for either item. The listener is added in Awake and removed in OnDestroy,
 * so updates arrive even while the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerFertilizerAndWaterUI : MonoBehaviour {
    
    public Text txtFertilizerNum, txtWaterNum;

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
        txtFertilizerNum.text = ItemManager.instance.GetItem((int)ItemID.Fertilizer).Count.ToString();
        txtWaterNum.text = ItemManager.instance.GetItem((int)ItemID.Water).Count.ToString();
    }

    public void OnClickAdd()
    {
        // Opens the watering shop so the player can buy more fertilizer or water.
        WateringShopUI.Show();
    }

    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        // Compares the event's item and the two IDs as ints.
        if ((int)e.itemId == (int)ItemID.Fertilizer || (int)e.itemId == (int)ItemID.Water)
        {
            Refresh();
        }
    }
}
