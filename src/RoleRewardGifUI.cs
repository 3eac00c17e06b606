/*
 * Grants a fixed bundle of items through ItemManager when the panel is closed, then hides it.
 */
using UnityEngine;

/// <summary>
/// IOS限定页面
/// </summary>
public class RoleRewardGifUI : MonoBehaviour
{
    public const string Name = "RoleRewardGifPanel";
    public void OnClose()
    {
        ItemManager.instance.AddItem(ItemID.Energy, 1);
        ItemManager.instance.AddItem(1300, 2);
        ItemManager.instance.AddItem(1301, 1);
        ItemManager.instance.AddItem(ItemID.Coin, 1680);
        ItemManager.instance.AddItem(ItemID.ActivePoints, 2);

        UIManager.instance.HidePanel(Name,false);
    }
}
