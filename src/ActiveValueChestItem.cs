/*
 * Chest slot on the active-value panel: lights or hides its claim highlight and tips icon
 * together, and tints background and icon gray or white.
 */
using UnityEngine;


public class ActiveValueChestItem : MonoBehaviour
{
    public int ChestId;
    public GameObject GetParticle, TipsIcon;
    public UISprite Background, ChestIcon;
    public UILabel NeedValueLbl;

    public void ShowPartile(bool show)
    {
        GetParticle.SetActive(show);
        TipsIcon.SetActive(show);
    }

    /// <summary>
    /// The panel passes true for chests already claimed; white restores the untinted look.
    /// </summary>
    public void SetGray(bool disable)
    {
        Color color = disable ? Color.gray : Color.white;
        Background.color = color;
        ChestIcon.color = color;
    }
}
