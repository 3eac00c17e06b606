/// <summary>A card of the flip-card panel: its id and the reward under it (itemId x count).</summary>
[System.Serializable]
public class CardItem
{
    public int id;
    public int itemId;
    public int count;
}
