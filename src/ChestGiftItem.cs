/*
 * Fills one chest reward slot from an Item by choosing its atlas, sprite, size and "×count" label.
 * Ids 31 to 35 draw from PetAtlas, and ids 100 to 106 are capped at 90 instead of 70.
 */
using UnityEngine;

public class ChestGiftItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Count;
    public UIAtlas MainAtlas;
    public UIAtlas PetAtlas;

    public void Show(Item item)
    {
        Icon.atlas = item.itemId >= 31 && item.itemId <= 35 ? PetAtlas : MainAtlas;

        if (item.itemId == (int)Item_ID.ITEM_ID_DIAMOND)
        {
            Icon.spriteName = "shop_cash2";
        }
        else
        {
            Icon.spriteName = item.spriteName;
        }
        int sizex = item.itemId >= 100 && item.itemId <= 106 ? 90 : 70;
        Icon.SetMaxScale(sizex);
        Count.text = "×" + item.Count;
    }
}
