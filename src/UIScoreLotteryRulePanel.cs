/*
 * Shows and hides the score lottery rule panel through UIManager under its fixed panel name;
 * OnClose simply calls Hide.
 */
using UnityEngine;

public class UIScoreLotteryRulePanel : MonoBehaviour {
    private const string Name = "UIScoreLotteryRulePanel";
    private static UIScoreLotteryRulePanel instance;
    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name,false);
    }

    public void OnClose()
    {
        Hide();
    }
}
