/// <summary>
/// One property of a role (blood, attack ...) as the table defines it, and at a level: its value,
/// the clicks one level takes and the price of a click.
/// </summary>
public class RoleProperty
{
    public int id;
    public string Name = "";
    public double baseValue;
    public double addValue;
    public int upgradeCount = 1;
    public int unlockLevel = 1;
    public int priceItemId = 2;
    public int price;
    public int priceAdd;

    public int level;
    public float value;

    public RoleProperty AtLevel(int lv)
    {
        RoleProperty p = (RoleProperty)MemberwiseClone();
        p.level = lv;
        p.value = (float)(baseValue + addValue * lv);
        return p;
    }

    /// <summary>The price of one upgrade click at this level.</summary>
    public Item GetPriceItem()
    {
        return ItemManager.instance.CloneItem(priceItemId, price + priceAdd * level);
    }
}
