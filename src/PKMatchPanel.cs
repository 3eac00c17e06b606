/*
 * Runs the PK matchmaking screen. It shows the player's rank and stars, animates a dots text while
 * waiting, picks an opponent from the loaded user list, shows that opponent and, after two
 * seconds, hands off to the PK game. Awake sorts the users once into up to eleven buckets keyed by
 * rank NeedScore, and into a low/high split at score 16. Each OnEnable redraws the player's side
 * and keeps only the buckets near the player's NeedScore. MatchSuccess depends on that enable,
 * since it reads canMatchRank and lowLevel; it writes the chosen opponent into ChallengeManager,
 * and SetEnemyInfo draws from those static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class PKMatchPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the panel that woke most recently.
    /// </summary>
    public static PKMatchPanel instance;
    public Image ownIcon;
    public Image ownLevelImage;
    public Image ownLevelImageLeft;
    public Image ownLevelImageRight;
    public Image ownLV;
    public GameObject star;
    public Text ownNickNameText;
    public GameObject[] ownStars;

    public GameObject unknownEnemyLevel;
    public GameObject enemyLevel;
    public Image enemyIcon;
    public Image enemyLevelImage;
    public Image enemyLevelImageLeft;
    public Image enemyLevelImageRight;
    public Image enemyLV;
    public GameObject enemyStar;
    public Text enemyNickNameText;
    public GameObject[] enemyStars;

    public Text matchText;
    public GameObject Point;
    public Text pointText;

    /// <summary>
    /// Opponent chosen by MatchSuccess: reset to a blank UserInfo on each call, then replaced by
    /// MatchLowAI or ChooseRank.
    /// </summary>
    private UserInfo enemyInfo;
    /// <summary>
    /// Position of the chosen opponent inside the list it was drawn from, either lowLevel or a rank
    /// bucket.
    /// </summary>
    private int tempEnemyIndex;

    /// <summary>
    /// RandomSelect runs only once, so the bucket lists keep the opponents loaded at that moment
    /// for the panel's lifetime.
    /// </summary>
    void Awake()
    {
        instance = this;

        RandomSelect();
        InitMatchList();
    }
    void OnEnable()
    {
        Init();
        SelectRankByMyOwn();
    }
    private void Init()
    {
        // The player's icon comes from the role at ChallengeManager.SelectRoleIndex.
        RoleAttr tempAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(ChallengeManager.SelectRoleIndex);
        GameHelper.SetSpriteCustom(ownIcon, tempAttr.smallLogo);

        // For the three listed ranks the rank image is widened to 152 units; every other rank uses
        // 110. The height is kept as it is.
        if (ChallengeManager.UserRank.rankEnum == RankEnum.铂金二 ||
            ChallengeManager.UserRank.rankEnum == RankEnum.钻石二 ||
            ChallengeManager.UserRank.rankEnum == RankEnum.宗师二)
        {
            ownLevelImage.GetComponent<RectTransform>().sizeDelta = new Vector2(152, ownLevelImage.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            ownLevelImage.GetComponent<RectTransform>().sizeDelta = new Vector2(110, ownLevelImage.GetComponent<RectTransform>().sizeDelta.y);
        }
        ShowStar();
        GameHelper.SetSpriteCustom(ownLevelImage, ChallengeManager.UserRank.RankIconName);
        ownNickNameText.text = ChallengeManager.NickName;
        // Unity stops this endless loop when the panel's GameObject is deactivated, as LoadPKGame
        // does, so each enable starts it afresh.
        StartCoroutine(ShowPoint());

        // The opponent side stays behind the unknown placeholder until MatchSuccess swaps the two.
        unknownEnemyLevel.SetActive(true);
        enemyLevel.SetActive(false);


    }
    void InitMatchList()
    {
        UserInfo[] infos = UserInfoManager.instance.GetUserInfoList().ToArray();
        for (int i = 0; i < infos.Length; i++)
        {
            // Strict split at 16: a score of 15 goes to lowLevel and 16 goes to highLevel.
            if (infos[i].UserScore < 16)
            {
                lowLevel.Add(infos[i]);
            }
            else
            {
                highLevel.Add(infos[i]);
            }
        }
    }
    /// <summary>
    /// Only the score split is reset here; InitMatchList refills it so MatchLowAI has entries on the
    /// next enable.
    /// </summary>
    void OnDisable()
    {
        lowLevel = new List<UserInfo>();
        highLevel = new List<UserInfo>();
        InitMatchList();
    }
    void ShowStar()
    {
        // A final-level rank hides the stars, the side images and the Lv badge. The side sprites
        // below are still assigned.
        if (ChallengeManager.UserRank.isFinalLevel == 1)
        {
            star.SetActive(false);
            ownLevelImageLeft.gameObject.SetActive(false);
            ownLevelImageRight.gameObject.SetActive(false);
            ownLV.gameObject.SetActive(false);
        }
        else
        {
            ownLevelImageLeft.gameObject.SetActive(true);
            ownLevelImageRight.gameObject.SetActive(true);
            ownLV.gameObject.SetActive(true);
            star.SetActive(true);
            // The star count is converted from the player's points, not from the rank itself.
            int count = RankLogic.instance.GetWinPointByScore(ChallengeManager.PlayerPoint);
            RefreshStar(count, ownStars);
        }

        GameHelper.SetSpriteCustom(ownLevelImageLeft, ChallengeManager.UserRank.RankIconName + 2);
        GameHelper.SetSpriteCustom(ownLevelImageRight, ChallengeManager.UserRank.RankIconName + 2);

        string textid = "";
        // Odd RankIDs show "Lv2" and even ones "Lv1", so RankID 3 gives "Lv2" and RankID 4 gives
        // "Lv1".
        if (ChallengeManager.UserRank.RankID % 2 == 1)
        {
            textid = "2";
        }
        else
        {
            textid = "1";
        }
        GameHelper.SetSpriteCustom(ownLV, "Lv" + textid);
    }
    /// <summary>
    /// Cursor into the user list for EnemyTextAnimation.
    /// </summary>
    int index = 0;
    private List<UserInfo> highLevel = new List<UserInfo>();
    private List<UserInfo> lowLevel = new List<UserInfo>();
    /// <summary>
    /// Rank buckets filled by RandomSelect, one for each NeedScore from 0 to 40 in steps of 4.
    /// </summary>
    private List<UserInfo> tong1 = new List<UserInfo>();
    private List<UserInfo> tong2 = new List<UserInfo>();
    private List<UserInfo> silver1 = new List<UserInfo>();
    private List<UserInfo> silver2 = new List<UserInfo>();
    private List<UserInfo> gold1 = new List<UserInfo>();
    private List<UserInfo> gold2 = new List<UserInfo>();
    private List<UserInfo> pt1 = new List<UserInfo>();
    private List<UserInfo> pt2 = new List<UserInfo>();
    private List<UserInfo> diamond1 = new List<UserInfo>();
    private List<UserInfo> diamond2 = new List<UserInfo>();
    private List<UserInfo> top = new List<UserInfo>();
    /// <summary>
    /// matchedRank holds the eleven buckets in ascending NeedScore order; canMatchRank is the
    /// subset near the player, rebuilt on each enable.
    /// </summary>
    private List<List<UserInfo>> matchedRank = new List<List<UserInfo>>();
    private List<List<UserInfo>> canMatchRank = new List<List<UserInfo>>();
    private List<UserInfo> selectList = new List<UserInfo>();
    public int RandomSelectEnemyIndex()
    {
        // The integer Range excludes its upper bound, so the result is 1, 2, 3 or 4.
        int _index = UnityEngine.Random.Range(1, 5);
        return _index;
    }
    public void EnemyTextAnimation()
    {
        UserInfo[] infos = UserInfoManager.instance.GetUserInfoList().ToArray();
        // Advances before reading and wraps after the last entry: with three users, index goes 1,
        // 2, 0, 1.
        index++;
        if (index > infos.Length - 1)
        {
            index = 0;
        }
        enemyNickNameText.text = infos[index].UserNickName;
    }
    /// <summary>
    /// Draws the opponent side the same way Init and ShowStar draw the player. _enemyPoint is used
    /// directly as the star count, because MatchSuccess has already converted the score to win
    /// points.
    /// </summary>
    private void SetEnemyInfo(string _enemyIconName, string _enemyName, RankLevel _enemyRank, int _enemyPoint)
    {
        GameHelper.SetSpriteCustom(enemyIcon, _enemyIconName);
        if (_enemyRank.isFinalLevel == 1)
        {
            enemyStar.SetActive(false);
            enemyLevelImageLeft.gameObject.SetActive(false);
            enemyLevelImageRight.gameObject.SetActive(false);
            enemyLV.gameObject.SetActive(false);
        }
        else
        {
            enemyLevelImageLeft.gameObject.SetActive(true);
            enemyLevelImageRight.gameObject.SetActive(true);
            enemyLV.gameObject.SetActive(true);
            enemyStar.SetActive(true);
            RefreshStar(_enemyPoint, enemyStars);
        }
        GameHelper.SetSpriteCustom(enemyLevelImageLeft, _enemyRank.RankIconName + 2);
        GameHelper.SetSpriteCustom(enemyLevelImageRight, _enemyRank.RankIconName + 2);
        string textid = "";
        if (_enemyRank.RankID % 2 == 1)
        {
            textid = "2";
        }
        else
        {
            textid = "1";
        }
        GameHelper.SetSpriteCustom(enemyLV, "Lv" + textid);
        GameHelper.SetSpriteCustom(enemyLevelImage, _enemyRank.RankIconName);
        if (_enemyRank.rankEnum == RankEnum.铂金二 ||
            _enemyRank.rankEnum == RankEnum.钻石二 ||
            _enemyRank.rankEnum == RankEnum.宗师二)
        {
            enemyLevelImage.GetComponent<RectTransform>().sizeDelta = new Vector2(152, enemyLevelImage.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            enemyLevelImage.GetComponent<RectTransform>().sizeDelta = new Vector2(110, enemyLevelImage.GetComponent<RectTransform>().sizeDelta.y);
        }
        enemyNickNameText.text = _enemyName;
    }
    /// <summary>
    /// Turns every star off, then one on per point; a point count above the array length throws.
    /// </summary>
    private void RefreshStar(int _point, GameObject[] go)
    {
        for (int i = 0; i < go.Length; i++)
        {
            go[i].SetActive(false);
        }
        if (_point == 0) return;
        for (int i = 0; i < _point; i++)
        {
            go[i].SetActive(true);
        }
    }
    /// <summary>
    /// Chooses the opponent, stores its rank, points, name and icon name in ChallengeManager, draws
    /// it and starts the two-second hand-off to the game.
    /// </summary>
    public void MatchSuccess()
    {
        Point.SetActive(false);
        unknownEnemyLevel.SetActive(false);
        enemyLevel.SetActive(true);

        UserInfo[] infos = UserInfoManager.instance.GetUserInfoList().ToArray();

        enemyInfo = new UserInfo();
        // With an empty user list the choice is skipped, and the ChallengeManager enemy fields
        // keep whatever they held before.
        if (infos != null && infos.Length != 0)
        {
            // A PKGameTimes of 1 or less only meets lowLevel users scoring under 4.
            if (ChallengeManager.PKGameTimes <= 1)
            {
                MatchLowAI(4);
            }
            else
            {
                // A player NeedScore under 8 (the two lowest buckets) meets lowLevel users scoring
                // under 8. Higher ranks use the weighted bucket choice.
                if (ChallengeManager.UserRank.NeedScore < 8)
                {
                    MatchLowAI(8);
                }
                else
                {
                    SelectMatchedRankList();
                }
            }
            // Rank and star points are derived from the opponent's score, the same way they are
            // for the player.
            ChallengeManager.EnemyRank = RankLogic.instance.GetRankByScore(enemyInfo.UserScore);

            int winPoint = RankLogic.instance.GetWinPointByScore(enemyInfo.UserScore);
            ChallengeManager.EnemyPoint = winPoint;
            ChallengeManager.EnemyNickName = enemyInfo.UserNickName;
            ChallengeManager.EnemyIconName = enemyInfo.UserIconName;
        }
        // Called on every path, before the values are read back. SetEnemyInfo shows whatever
        // ChallengeManager holds after this call.
        RandomSelectEnemy.instance.RandomSelectEnemyRank();
        // The displayed icon comes from the role saved under PK_AIID, not from
        // enemyInfo.UserIconName.
        RoleAttr attr = RoleManager.instance.getRoleAttr(DataSaveManger.instance.GetVal(GameData_Type.PK_AIID));
        SetEnemyInfo(attr.smallLogo, ChallengeManager.EnemyNickName, ChallengeManager.EnemyRank, ChallengeManager.EnemyPoint);
        StartCoroutine(LoadPKGame());
    }
    private void MatchLowAI(int _score)
    {
        // Draws at random from lowLevel and retries until a score is under _score. With _score 8,
        // a pick scoring 10 is drawn again and one scoring 5 is kept.
        int randomIndex = UnityEngine.Random.Range(0, lowLevel.Count);
        if (lowLevel[randomIndex].UserScore < _score)
        {
            tempEnemyIndex = randomIndex;
            enemyInfo = lowLevel[randomIndex];
        }
        else
        {
            MatchLowAI(_score);
        }
    }
    private void RandomSelect()
    {
        UserInfo[] infos = UserInfoManager.instance.GetUserInfoList().ToArray();
        for (int i = 0; i < infos.Length; i++)
        {
            // Users are grouped by the NeedScore of the rank their score maps to. A NeedScore
            // outside the listed cases puts the user in no bucket.
            int need = RankLogic.instance.GetRankByScore(infos[i].UserScore).NeedScore;
            switch (need)
            {
                case 0:
                    {
                        tong1.Add(infos[i]);
                        break;
                    }
                case 4:
                    {
                        tong2.Add(infos[i]);
                        break;
                    }
                case 8:
                    {
                        silver1.Add(infos[i]);
                        break;
                    }
                case 12:
                    {
                        silver2.Add(infos[i]);
                        break;
                    }
                case 16:
                    {
                        gold1.Add(infos[i]);
                        break;
                    }
                case 20:
                    {
                        gold2.Add(infos[i]);
                        break;
                    }
                case 24:
                    {
                        pt1.Add(infos[i]);
                        break;
                    }
                case 28:
                    {
                        pt2.Add(infos[i]);
                        break;
                    }
                case 32:
                    {
                        diamond1.Add(infos[i]);
                        break;
                    }
                case 36:
                    {
                        diamond2.Add(infos[i]);
                        break;
                    }
                case 40:
                    {
                        top.Add(infos[i]);
                        break;
                    }
            }
        }
        // The order is ascending NeedScore, so buckets near each other in the list are
        // neighbouring ranks.
        matchedRank.Add(tong1);
        matchedRank.Add(tong2);
        matchedRank.Add(silver1);
        matchedRank.Add(silver2);
        matchedRank.Add(gold1);
        matchedRank.Add(gold2);
        matchedRank.Add(pt1);
        matchedRank.Add(pt2);
        matchedRank.Add(diamond1);
        matchedRank.Add(diamond2);
        matchedRank.Add(top);
    }
    /// <summary>
    /// Keeps buckets within 8 NeedScore of the player's, so at most five (offsets -8, -4, 0, +4,
    /// +8). canMatchRank is cleared first, so each re-enable rebuilds the buckets.
    /// </summary>
    private void SelectRankByMyOwn()
    {
        canMatchRank.Clear();
        for (int i = 0; i < matchedRank.Count; i++)
        {
            // The first member stands for the whole bucket, because RandomSelect grouped every
            // member by the same NeedScore.
            int need = RankLogic.instance.GetRankByScore(matchedRank[i][0].UserScore).NeedScore;
            if (Mathf.Abs(need - ChallengeManager.UserRank.NeedScore) > 8)
            {

            }
            else
            {
                canMatchRank.Add(matchedRank[i]);
            }
        }
    }
    private void SelectMatchedRankList()
    {
        int count = canMatchRank.Count;
        JudgeSelect(count);
    }
    private void JudgeSelect(int _count)
    {
        Debug.LogError("Count: " + _count);
        // The count shows where the player sits. Only NeedScores of 8 and above reach here, and
        // with all buckets filled, 8 to 32 keep five, 36 keeps four (28 to 40) and 40 keeps three
        // (32 to 40). Any other count matches no case, and enemyInfo stays blank.
        switch (_count)
        {
            // Split 70% same rank, 15% four apart and 15% eight apart. The absolute match is
            // needed because only one side exists: at NeedScore 40, a distance of 4 finds 36 and a
            // distance of 8 finds 32.
            case 3:
                {
                    float rate = UnityEngine.Random.Range(0f, 1f);
                    if (rate < 0.7f)
                    {
                        ChooseRank(GetChooseUserInfo(0));
                    }
                    else if (rate < 0.85f)
                    {
                        ChooseRank(GetChooseUserInfo(4, true));
                    }
                    else
                    {
                        ChooseRank(GetChooseUserInfo(8, true));
                    }
                    break;
                }
            // Split 70% same, 10% one rank up, 10% one rank down and 10% eight apart on whichever
            // side exists. At 36 that is the 28 bucket.
            case 4:
                {
                    float rate = UnityEngine.Random.Range(0f, 1f);
                    if (rate < 0.7f)
                    {
                        ChooseRank(GetChooseUserInfo(0));
                    }
                    else if (rate < 0.8f)
                    {
                        ChooseRank(GetChooseUserInfo(4));
                    }
                    else if (rate < 0.9f)
                    {
                        ChooseRank(GetChooseUserInfo(-4));
                    }
                    else
                    {
                        ChooseRank(GetChooseUserInfo(8, true));
                    }
                    break;
                }
            // Split 70% same, 10% each one step up or down, and 5% each two steps up or down.
            case 5:
                {
                    float rate = UnityEngine.Random.Range(0f, 1f);
                    if (rate < 0.7f)
                    {
                        ChooseRank(GetChooseUserInfo(0));
                    }
                    else if (rate < 0.8f)
                    {
                        ChooseRank(GetChooseUserInfo(4));
                    }
                    else if (rate < 0.9f)
                    {
                        ChooseRank(GetChooseUserInfo(-4));
                    }
                    else if (rate < 0.95f)
                    {
                        ChooseRank(GetChooseUserInfo(8));
                    }
                    else
                    {
                        ChooseRank(GetChooseUserInfo(-8));
                    }
                    break;
                }
        }
    }
    /// <summary>
    /// Picks a uniformly random member of the given bucket and records its position.
    /// </summary>
    private void ChooseRank(List<UserInfo> _infos)
    {
        tempEnemyIndex = UnityEngine.Random.Range(0, _infos.Count);
        enemyInfo = _infos[tempEnemyIndex];
    }
    /// <summary>
    /// Returns the first bucket in canMatchRank whose NeedScore minus the player's equals _diffNum.
    /// With isAbs the distance is compared instead, so 4 matches either +4 or -4, and the lower
    /// bucket wins because the list is in ascending order.
    /// </summary>
    private List<UserInfo> GetChooseUserInfo(int _diffNum, bool isAbs = false)
    {
        Debug.LogError("DifferentNum:" + _diffNum);
        if (isAbs == false)
        {
            for (int i = 0; i < canMatchRank.Count; i++)
            {

                if (RankLogic.instance.GetRankByScore(canMatchRank[i][0].UserScore).NeedScore - ChallengeManager.UserRank.NeedScore == _diffNum)
                {
                    Debug.LogError("i" + i);
                    return canMatchRank[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < canMatchRank.Count; i++)
            {
                if (Mathf.Abs(RankLogic.instance.GetRankByScore(canMatchRank[i][0].UserScore).NeedScore - ChallengeManager.UserRank.NeedScore) == _diffNum)
                {
                    Debug.LogError("i" + i);
                    return canMatchRank[i];
                }
            }
        }
        // Reached when no bucket lies at that offset.
        return null;
    }
    private IEnumerator LoadPKGame()
    {
        // Gives the shown opponent two seconds on screen before leaving.
        yield return new WaitForSeconds(2);
        enemyLevel.SetActive(false);
        // Deactivating the panel runs OnDisable, which rebuilds the low/high split, and stops
        // ShowPoint. The rest of this step still runs.
        gameObject.SetActive(false);
        GameHelper.HidePanelPoor(UIManager.instance, "PrepareForMatchPanel", false);
        // The PK game always starts at level 1, both in ModelLevelManager and in the saved
        // HELP_LEVEL_ID.
        ModelLevelManager.instance.CurLevelID = 1;
        GameDataManager.setVal(G_DataType.HELP_LEVEL_ID, 1);
        LTUIInterface.instance.GoToPKGame();
    }
    IEnumerator ShowPoint()
    {
        // Cycles "", ".", "..", "..." every half second, so each cycle takes two seconds.
        while (true)
        {
            pointText.text = "";
            yield return new WaitForSeconds(0.5f);
            pointText.text = ".";
            yield return new WaitForSeconds(0.5f);
            pointText.text = "..";
            yield return new WaitForSeconds(0.5f);
            pointText.text = "...";
            yield return new WaitForSeconds(0.5f);
            pointText.text = "";
        }
    }
}
