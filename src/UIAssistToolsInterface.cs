/// <summary>
/// Records an item id for upgrade, evolution or enchant; the target level defaults to 0.
/// </summary>
public interface UIAssistToolsInterface
{
    void SaveUpgradeItemId(int _itemId, int _toLevel = 0);
    void SaveEvolutionItemId(int _itemId, int _toLevel = 0);
    void SaveEnchantItemId(int _itemId, int _toLevel = 0);
}
