using System.Collections.Generic;

/// <summary>The cards of the flip-card panel (table "CardConfig"), drawn at random.</summary>
public static class CardManager
{
    static List<CardItem> cards = new List<CardItem>();

    public static void Initilize()
    {
        FileUtil.loadConfig("CardConfig", ref cards);
    }

    public static CardItem GetRandomCard()
    {
        return cards[UnityEngine.Random.Range(0, cards.Count)];
    }

    /// <summary>count different cards, none of them with an id in exceptIds (fewer when the table runs out).</summary>
    public static List<CardItem> GetRandomCard(int count, List<int> exceptIds)
    {
        List<CardItem> left = cards.FindAll(c => !exceptIds.Contains(c.id));
        List<CardItem> drawn = new List<CardItem>();
        while (drawn.Count < count && left.Count > 0)
        {
            int i = UnityEngine.Random.Range(0, left.Count);
            drawn.Add(left[i]);
            left.RemoveAt(i);
        }
        return drawn;
    }
}
