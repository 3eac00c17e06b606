/*
 * Fills one reward row: looks up the item by id, sets its sprite, and shows the count as "x5" for
 * 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertPicItem : MonoBehaviour {

    public Image imgItem;
    public Text textNum;

    private Item m_Item;

    public void SetItem(int _itemId,int _num)
    {
        m_Item = ItemManager.instance.GetItem(_itemId);
        ImageUtil.SetSprite(imgItem, m_Item.spriteName);
        textNum.text = "x" + _num;
    }

}
