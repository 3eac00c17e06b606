using UnityEngine;

/// <summary>
/// The run HUD of the tower and PK modes: its tips layer, the UI camera, the item pushed for sale
/// in the run, which pick-up the tutorial points at, and the pause button.
/// </summary>
public class GameRunUI : MonoBehaviour
{
    public static GameRunUI instance;
    /// <summary>The item offered for sale during the run; -1 when none.</summary>
    public static int s_pushItemID = -1;
    public static Camera UICamera;

    public GameRunTipsUI m_tipsUI;
    /// <summary>The pick-up the tutorial shows: 0 a prop, 1 a weapon.</summary>
    public int pickUpId;
    public UIPanel m_buttonPanel;
    public int m_tutorialDepth = 10;
    private int m_normalDepth = -1;

    void Awake()
    {
        instance = this;
        UICamera = GetComponentInChildren<Camera>();
        if (UICamera == null) UICamera = Camera.main;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    /// <summary>Lifts the HUD buttons above the tutorial overlay, or puts them back when lifted.</summary>
    public void ChangeButtonDepth()
    {
        if (m_normalDepth < 0)
        {
            m_normalDepth = m_buttonPanel.depth;
            m_buttonPanel.depth = m_tutorialDepth;
        }
        else
        {
            m_buttonPanel.depth = m_normalDepth;
            m_normalDepth = -1;
        }
    }

    public bool GameIsOver()
    {
        return Master.gameState == GameState.Die || Master.gameState == GameState.Finish || Master.gameState == GameState.End;
    }

    /// <summary>The pause button: pauses the run (if still running) and shows the pause screen.</summary>
    public void OnPause()
    {
        if (GameIsOver()) return;
        LTUIInterface.instance.PauseGame();
        PauseUI.Show();
    }
}
