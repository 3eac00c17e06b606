using System;

/// <summary>
/// An item of the item table: coins, diamonds, props, roles, pets, weapons ... The inventory's items
/// belong to ItemManager, which keeps Count and Level saved; a clone (ItemManager.CloneItem, or a new
/// Item) is a free-standing copy used for prices and reward lists.
/// </summary>
[Serializable]
public class Item
{
    /// <summary>The names that the pet panel gives some item ids.</summary>
    public const ItemID 砖石 = ItemID.Diamond;
    public const ItemID 蜂蜜 = ItemID.Honey;
    public const ItemID 苹果 = ItemID.Apple;
    public const int 幻影节奏 = (int)ItemID.PetOne + 4;

    public int itemId;
    public string name = "";
    public string spriteName = "";
    public string tag = "";
    public int quality;
    public string description = "";
    /// <summary>The id of the item's row in the pay table.</summary>
    public int price;
    public int Count;
    public int Level;

    public Item Clone()
    {
        return (Item)MemberwiseClone();
    }
}
