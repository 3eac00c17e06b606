using UnityEngine;

/// <summary>
/// The endless mode's boss reward: opened from the chest icon while the run is paused, it shows the
/// boss's reward item; closing it grants the reward (UIEndlessGamePanel.OnShowRewardEnd) and resumes the run.
/// </summary>
public class UIEndlessRewardPanel : MonoBehaviour
{
    private const string Name = "UIEndlessRewardPanel";
    public static UIEndlessRewardPanel instance;

    public GameObject Bg;
    public UISprite RewardIcon;
    public UILabel RewardLbl;

    private int bossId = -1;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int bossId)
    {
        UIManager.instance.ShowPanel(Name);
        instance.initPage(bossId);
    }

    void initPage(int id)
    {
        bossId = id;
        Bg.SetActive(false);
        Item reward = EndlessManager.instance.GetBossReward(bossId);
        RewardIcon.spriteName = reward.spriteName;
        RewardLbl.text = reward.name + "×" + reward.Count;
    }

    /// <summary>Shows the dark background that the chest opens in front of.</summary>
    public void InitBg()
    {
        Bg.SetActive(true);
        TweenAlpha ta = Bg.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            ta.ResetToBeginning();
            ta.PlayForward();
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
        UIEndlessGamePanel.instance.OnShowRewardEnd();
        UIEndlessGamePanel.instance.HidePetTipsIcon();
        LTUIInterface.instance.ResumeGame();
    }
}
