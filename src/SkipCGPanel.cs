using UnityEngine;

/// <summary>
/// The button over the first start's intro movie: skipping ends the movie (the CGStartPrefab instance that the consent
/// or the menu stage made) and marks it played, so the menu's modes go on to role select; a mode picked during the
/// movie (StartGame's TEMPORARY_ENTER_GAME_MODEL), which the stage could not yet zoom in to, goes to role select now.
/// </summary>
public class SkipCGPanel : MonoBehaviour
{
    public const string Name = "SkipCGPanel";

    public void OnClickSkip()
    {
        MusicManager.instance.PlayBtnClick();
        Destroy(GameObject.Find("CGStartPrefab(Clone)"));
        LTUIInterface.instance.IsCgStartPlay = true;
        UIManager.instance.HidePanel(Name, true);
        if (GameDataManager.getVali(G_DataType.TEMPORARY_ENTER_GAME_MODEL, false) != 0)
        {
            GameObject.Find("Start").SendMessage("ZoomIn");
        }
    }
}
