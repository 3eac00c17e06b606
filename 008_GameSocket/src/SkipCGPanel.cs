using UnityEngine;

/// <summary>The button over the first start's intro movie: skipping marks the movie played, so the menu's modes go on to role select.</summary>
public class SkipCGPanel : MonoBehaviour
{
    public const string Name = "SkipCGPanel";

    public void OnClickSkip()
    {
        MusicManager.instance.PlayBtnClick();
        LTUIInterface.instance.IsCgStartPlay = true;
        UIManager.instance.HidePanel(Name, true);
    }
}
