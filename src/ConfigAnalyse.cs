/*
 * Extends ConfigTools with a parser that turns a comma-separated reward string into items cloned
 * through ItemManager; null or empty input gives an empty list.
 */
using System.Collections.Generic;

/// <summary>ConfigTools' parsers plus the reward-string parser ("id_count,id_count" into items).</summary>
public class ConfigAnalyse : ConfigTools
{
    public static List<Item> ChangeStringToItems(string data)
    {
        List<Item> items = new List<Item>();
        if (string.IsNullOrEmpty(data)) return items;
        foreach (string pair in data.Split(','))
        {
            string[] idCount = pair.Split('_');
            // A pair without an underscore counts as 1, so "5,2_30" gives item 5 ×1 and item 2
            // ×30. Non-numeric parts make int.Parse throw.
            int count = idCount.Length > 1 ? int.Parse(idCount[1]) : 1;
            items.Add(ItemManager.instance.CloneItem(int.Parse(idCount[0]), count));
        }
        return items;
    }
}
