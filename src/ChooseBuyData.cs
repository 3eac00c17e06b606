/// <summary>A choice of two packs of one item: a cheap small pack and a dearer big one, each a pay-table row.</summary>
public class ChooseBuyData
{
    public int itemId;
    public string describe;
    public int cheapPayConfigId;
    public int cheapCount;
    public int expensivePayConfigId;
    public int expensiveCount;

    public ChooseBuyData(int _itemId, string _describe, int _cheapPayConfigId, int _cheapCount, int _expensivePayConfigId, int _expensiveCount)
    {
        itemId = _itemId;
        describe = _describe;
        cheapPayConfigId = _cheapPayConfigId;
        cheapCount = _cheapCount;
        expensivePayConfigId = _expensivePayConfigId;
        expensiveCount = _expensiveCount;
    }
}
