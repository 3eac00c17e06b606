using UnityEngine;

/// <summary>
/// The lucky-price button beside a price: shown for an item while remote config offers it
/// ("luck_&lt;item id&gt;" = 1) and the item is not owned; the callback learns whether it shows.
/// </summary>
public class LuckButton : MonoBehaviour
{
    public int itemId;

    public void RefreshBtn(CallBack_Void_B onShow, int _itemId)
    {
        itemId = _itemId;
        bool show = ServerData.GetIntParam("luck_" + itemId, 0) == 1 && ItemManager.instance.GetItem(itemId).Count <= 0;
        gameObject.SetActive(show);
        if (onShow != null) onShow(show);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
