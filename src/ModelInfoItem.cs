using UnityEngine;

/// <summary>A model that GameModelHelper loaded, with the item it shows.</summary>
public class ModelInfoItem
{
    public int itemId;
    public GameObject modelObj;
}
