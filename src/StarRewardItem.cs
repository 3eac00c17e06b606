/*
 * Shows one star reward. Item 2001 shows the EXP icon and "+count" with the sprite hidden, and any
 * other item shows its sprite capped at 85 with "×count".
 */
using UnityEngine;

public class StarRewardItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Count;

    public GameObject EXPIcon;

    public void Show(Item starReward)
    {
        if (starReward.itemId == 2001)
        {
            EXPIcon.SetActive(true);
            Icon.gameObject.SetActive(false);
            Count.text = "+" + starReward.Count;
        }
        else
        {
            EXPIcon.SetActive(false);
            Icon.gameObject.SetActive(true);
            Icon.spriteName = starReward.spriteName;
            Icon.SetMaxScale(85);
            Count.text = "×" + starReward.Count;
        }
    }
}
