using System.Collections.Generic;

/// <summary>One online-time reward: claimable after time seconds online; Gifts as "id_count,id_count".</summary>
public class OnlineConfig
{
    public int id;
    public int time;
    public string Gifts = "";

    public List<int> getGiftItemCount()
    {
        return ConfigAnalyse.ChangeStringToItems(Gifts).ConvertAll(i => i.Count);
    }


    public List<string> getGiftItemSprite()
    {
        return ConfigAnalyse.ChangeStringToItems(Gifts).ConvertAll(i => i.spriteName);
    }

    /// <summary>Grants the gifts, tells the player, and moves on to the next reward.</summary>
    public void dealGift()
    {
        List<Item> gifts = ConfigAnalyse.ChangeStringToItems(Gifts);
        string text = "获得";
        foreach (Item gift in gifts)
        {
            ItemManager.instance.AddItem(gift.itemId, gift.Count);
            text += " " + gift.name + "×" + gift.Count;
        }
        UIManager.instance.showAlertTip(text);
        OnlineManger.instance.MoveToNext();
    }
}
