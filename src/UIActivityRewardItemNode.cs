using UnityEngine;

/// <summary>One reward slot of the activity reward list: its row, item picture and count.</summary>
[System.Serializable]
public class UIActivityRewardItemNode
{
    public GameObject rlContent;
    public UISprite spLogo;
    public UILabel labCount;
}
