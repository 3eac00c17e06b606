/*
 * Single chest cell of the open-chests panel: InitChest shows it closed on a white base, and
 * OpenChest swaps to the open state with the reward's icon and count, yellowing the base for the
 * player's pick.
 */
using UnityEngine;

public class UIOpenChestItem : MonoBehaviour
{
    public int ChestId;
    public GameObject OpenState;
    public GameObject CloseState;
    public UISprite RewardIcon;
    public UISprite Bottom;
    public UILabel RewardCount;

    public void InitChest()
    {
        OpenState.SetActive(false);
        CloseState.SetActive(true);
        Bottom.color = Color.white;
    }

    public void OpenChest(Item item, bool isSelected)
    {
        OpenState.SetActive(true);
        CloseState.SetActive(false);
        if (item.itemId == 1 && item.Count > 5)
        {
            RewardIcon.spriteName = "shop_cash2";   // 钻石大于5个时
        }
        else
        {
        RewardIcon.spriteName = item.spriteName;
        }

        RewardCount.text = "×"+item.Count;
        // Chest 7 gets an 80 cap on icon size, every other chest 60.
        int maxScale = ChestId == 7 ? 80 : 60;
        RewardIcon.SetMaxScale(maxScale);
        // Only InitChest sets the base back to white, so a yellow mark stays until the panel is
        // reopened.
        if (isSelected) Bottom.color = Color.yellow;
    }
}
