/*
 * Shows the in-run competition overlay. Every frame it compares the player's run score with one
 * challenger's stored score, fills a progress bar, and switches the target label once the player
 * catches up. The challenger comes from the id saved under CompetitionRoleID and is looked up in
 * UIActivityManager's rank map. ShowCatchUpRole fills and plays a notice built from the player's
 * and the challenger's rank entries. The static instance is set in Awake, so Show relies on
 * ShowPanel having activated the panel before ShowPage runs.
 */
using System;
using UnityEngine;

public class UIActivityGamePanel : MonoBehaviour {
    const string Name = "ActivityGamePanel";
    public static UIActivityGamePanel instance;
    public UILabel labTargetScore;
    public UIProgressBar spLeft;
    public UISprite spOtherAvatar;
    public UISprite spSelfAvatar;
    public UILabel labSelfScore;
    public LTAnimation ltNoticeAnima;


    public UILabel labNoticeNickname;
    public UILabel labNoticeScore;
    public UILabel labNoticeRank;
    public UILabel labNoticeRankChange;
    public UISprite spNoticeAvatar;

    ActivityType mActType;

    ActivityRankItem _mOtherRankData;

    bool isCatchUp = false;

    bool hasPlayedAnima = false;

    /// <summary>
    /// Looks the challenger up lazily. A null result from GetRankData, for an id not in the map, is
    /// not cached, so the lookup repeats on the next read.
    /// </summary>
    public ActivityRankItem mOtherRankData
    {
        get
        {

            if (_mOtherRankData == null)
            {
                int chanllengeID = GameDataManager.getVali(G_DataType.CompetitionRoleID, false);
                _mOtherRankData = UIActivityManager.Instance.GetRankData(chanllengeID);
            }
            return _mOtherRankData;
        }
        set { _mOtherRankData = value; }
    }

    void Awake() {
        instance = this;
    }

    public static void Show() {
        UIManager.instance.ShowPanel(Name, 0);
        instance.ShowPage();
    }

    /// <summary>
    /// Resets the bar to empty and reads the activity type. Only the 争霸赛 type shows the target
    /// score and bar and reloads the challenger.
    /// </summary>
    void ShowPage() {
        spLeft.value = 0;
        mActType = (ActivityType)GameDataManager.getVali(G_DataType.ActivityType, false);
        switch (mActType) {
            case ActivityType.争霸赛:
                labTargetScore.gameObject.SetActive(true);
                spLeft.gameObject.SetActive(true);
                int chanllengeID = GameDataManager.getVali(G_DataType.CompetitionRoleID, false);
                mOtherRankData = UIActivityManager.Instance.GetRankData(chanllengeID);
                break;
        }

        RefreshPage();

    }

    void RefreshPage() {
        switch (mActType) {
            case ActivityType.争霸赛:
                RefreshAsCompetition();
                break;
        }
    }
    void RefreshAsCompetition()
    {
        labTargetScore.text = "" + mOtherRankData.score;
        spOtherAvatar.spriteName = UIAvatarManager.GetAvatar(mOtherRankData.avatarId).spriteName;
        spOtherAvatar.MakePixelPerfect();
    }

    /// <summary>
    /// Called from Update with DynamicData.RunScore. Progress is the score divided by the
    /// challenger's score, so 1500 / 3000 gives 0.5. Once it reaches 1, isCatchUp stays true and
    /// the target label shows the player's own score from then on.
    /// </summary>
    public void UpdateScore(float score)
    {
        float progressValue = score / mOtherRankData.score;
        spLeft.value = progressValue;

        labSelfScore.text = "" + (int)score;

        if (progressValue >= 1) {
            isCatchUp = true;
        }

        if (isCatchUp) {
            labTargetScore.text = "" + (int)score;
            if (!hasPlayedAnima)
            {
                hasPlayedAnima = true;
            }
        }
    }
    [ContextMenu("抓住你了")]
    public void TestCatchUp() {
        ShowCatchUpRole(UIActivityManager.Instance.GetRandomData().userId);
    }

    void Update() {
        UpdateScore(DynamicData.RunScore);
    }

    public void ShowCatchUpRole(int userId)
    {
        
        // The passed id is replaced by the stored challenger id, so the notice describes that
        // challenger whatever id the caller gave.
        userId = GameDataManager.getVali(G_DataType.CompetitionRoleID, false);
        ActivityRankItem chanllengeRankData = UIActivityManager.Instance.GetRankData(userId);
        ActivityRankItem selfRank = UIActivityManager.Instance.GetSelfRankData();

        spNoticeAvatar.spriteName = UIAvatarManager.GetAvatar(selfRank.avatarId).spriteName;
        spNoticeAvatar.MakePixelPerfect();

        labNoticeNickname.text = selfRank.nickName;
        labNoticeScore.text = "" + (int)DynamicData.RunScore;
        // A larger rank number means a lower place. If the challenger sits below the player, the
        // player's own rank is shown; otherwise the challenger's rank is shown, abbreviated above
        // 100.
        if (chanllengeRankData.rank > selfRank.rank)
        {
            labNoticeRank.text = "" + selfRank.rank;
        }
        else
        {
            if (chanllengeRankData.rank > 100)
            {
                labNoticeRank.text = ChangeNumbens("" + chanllengeRankData.rank);
            }
            else
            {
                labNoticeRank.text = "" + chanllengeRankData.rank;
            }
        }
        // Places gained is the player's rank minus the challenger's, floored at zero. For example,
        // 250 - 120 = 130, which prints as "100+".
        int offsetRanked = selfRank.rank - chanllengeRankData.rank;
        offsetRanked = Math.Max(0, offsetRanked);
        if (offsetRanked > 100)
        {
            labNoticeRankChange.text = ChangeNumbens("" + offsetRanked);
        }
        else {
            labNoticeRankChange.text = "" + offsetRanked;
        }





        if (ltNoticeAnima != null)
        {
            ltNoticeAnima.startIntro(false);
        }
        // Once the player's stored score reaches the challenger's, the target slot switches to the
        // player's score and avatar and the catch-up flag is set.
        if (selfRank.score >= mOtherRankData.score)
        {
            labTargetScore.text = "" + selfRank.score;
            spOtherAvatar.spriteName = UIAvatarManager.GetAvatar(selfRank.avatarId).spriteName;
            spOtherAvatar.MakePixelPerfect();
            spSelfAvatar.gameObject.SetActive(true);
            isCatchUp = true;
        }
    }
    /// <summary>
    /// Keeps all but the last two digits and appends "00+", so "345" becomes "300+". Callers only
    /// pass values above 100, which have at least three digits.
    /// </summary>
    private string ChangeNumbens(string num)
    {
        string str = num ?? "";
        return str.Substring(0, str.Length - 2) + "00+";
    }

    public void ClosePage() {
        UIManager.instance.HidePanel(Name, true);
    }

    public static void Hide() {
        if (instance != null) {
            instance.ClosePage();
        }
    }
}
