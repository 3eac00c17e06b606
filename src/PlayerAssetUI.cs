/*
 * Shows the coin and diamond counts from ItemManager. It refreshes on enable and on any
 * ItemCountChangeEvent for either item. The listener lives from Awake to OnDestroy, so it stays
 * registered while the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAssetUI : MonoBehaviour {
    
    public Text textCoin;
    public Text textDiamond;

    void Awake()
    {
        // Events are keyed by the type-name string, and this key must match the one passed to
        // removeListener in OnDestroy.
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
        textCoin.text = ItemManager.instance.GetItem((int)ItemID.Coin).Count.ToString();
        textDiamond.text = ItemManager.instance.GetItem((int)ItemID.Diamond).Count.ToString();
    }

    public void OnClickAdd()
    {
        MusicManager.instance.PlayButtonClick();
        ShopUI.Show(null, true);
    }

    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        // The cast assumes every event sent under this name is an ItemCountChangeEvent, and it
        // throws otherwise.
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        if (e.itemId == ItemID.Coin || e.itemId == ItemID.Diamond)
        {
            Refresh();
        }
    }
}
