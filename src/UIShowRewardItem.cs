/*
 * Fills one reward cell. Item ids 1600 to 1602 take ExtendAtlas and all others MainAtlas; the cell
 * then sets the sprite, caps its size at 80 and shows the count.
 */
using UnityEngine;

public class UIShowRewardItem : MonoBehaviour
{

    public UISprite itemSprite;
    public UILabel itemLabel;
    public UIAtlas MainAtlas;
    public UIAtlas ExtendAtlas;

    public void Init(Item reward)
    {
        if (reward.itemId >= 1600 && reward.itemId <= 1602)
        {
            itemSprite.atlas = ExtendAtlas;
        }
        else
        {
            itemSprite.atlas = MainAtlas;
        }
        itemSprite.spriteName = reward.spriteName;
        itemSprite.SetMaxScale(80);
        itemLabel.text = "" + reward.Count;

    }
}
