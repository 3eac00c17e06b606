using UnityEngine;

/// <summary>One reward of a reward list: icon, name and count on a background of the given colour.</summary>
public class BeastRewardItem : MonoBehaviour
{
    public UISprite Background;
    public UISprite Icon;
    public UILabel NameLbl;
    public UILabel CountLbl;

    public void Show(Item reward, BeastRewardItemBg bg)
    {
        Background.spriteName = "reward_bg_" + (int)bg;
        Icon.spriteName = reward.spriteName;
        Icon.SetMaxScale(110);
        NameLbl.text = reward.name;
        CountLbl.text = "×" + reward.Count;
    }
}
