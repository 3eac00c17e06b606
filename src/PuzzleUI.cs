/*
 * A panel listing, for each of four rows, how many cards ItemDropMgr reports as held in a 4×4
 * grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleUI : IptvPanel {

    public static PuzzleUI instance;

    public Text[] puzzleNumLabels;

    void Awake()
    {
        instance = this;

    }

    public static void Show()
    {
        // Refresh goes through the static instance, so the panel's Awake must have run during this
        // show call.
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/PuzzleUI", 0);                
        instance.Refresh();
    }

    /// <summary>
    /// Counts the columns in each row whose GetCard value is above 0. Cards at (1,0) and (1,3) make
    /// row 1's label "2" plus the fixed suffix. puzzleNumLabels needs at least four entries.
    /// </summary>
    void Refresh()
    {
        int col = 0;
        int totalCount = 0;
        for (int row = 0; row < 4; row++)
        {
            col = 0;
            for (int i = 0; i < 4; i++)
            {
                if (ItemDropMgr.GetCard(row, i) > 0)
                {
                    col++;
                    totalCount++;
                }
            }
            puzzleNumLabels[row].text = col + "张";
        }
    }
    
    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/PuzzleUI", false);
    }

    public void OnClickCheckBtn()
    {
        MusicManager.instance.PlayButtonClick();
        ActivityIntroduceUI.Show();
    }

}
