using System.Collections.Generic;

/// <summary>
/// One level task of the task gift: its icon, text, price and the packages it gives.
/// </summary>
public class UITaskMessage
{
    public int id;
    public string spriteName = "";
    public string desMessage = "";
    public int priceId;
    public bool isComplete;
    public List<Item> packages = new List<Item>();
}
