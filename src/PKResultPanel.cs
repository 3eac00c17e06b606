/*
 * Shows the end-of-match screen for a PK game and applies the match result to the player's
 * standing. Show pauses the game, opens the panel and runs InitGame, which updates the match and
 * streak counters in ChallengeManager and picks win or loss art and music from PKGameRunPanel's
 * win status. A confirm click calls ShowRankTween, which draws the old rank and stars. It then
 * starts StarAnimation, which moves the score one step, recomputes rank and high score, redraws,
 * and finally reveals the confirm and back buttons. The close and back handlers log the page
 * action, then either end the game or return to the PK main panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PKResultPanel : IptvPanel
{
    /// <summary>
    /// Set in Awake; the static Show reaches the panel through it, so it is only usable once this
    /// component has awoken.
    /// </summary>
    public static PKResultPanel instance;
    public const string c_name = "PKResultPanel";

    private const string logoSuccessImage = "UI_PK_shenglizi";
    private const string logoFailedImage = "UI_PK_shibaizi";

    public GameObject confirmButton;
    public GameObject backButton;

    public Text winStatusText;
    public GameObject threeStarShow;

    public GameObject logoIconImageSuccess;
    public GameObject logoIconImageFailed;
    public Image logoImage;
    public Text levelRankText;
    public Image levelRankImage;

    public Image levelImageLeft;
    public Image levelImageRight;
    public Image LVImage;

    public GameObject star;
    public GameObject[] stars;
    public GameObject rankPoint;
    public Text playerPoint;

    public Transform rankShow;

    public Button backButtonBig;

    public DG.Tweening.DOTweenAnimation tweenAnimation;

    /// <summary>
    /// Seconds StarAnimation waits after drawing the old stars before it applies the new score.
    /// </summary>
    public float starDelayTime = 2f;
    /// <summary>
    /// Seconds between the final redraw and the reveal of the confirm and back buttons.
    /// </summary>
    public float buttonDelayTime = 1f;

    void Awake() {
        instance = this;
    }

    public static void Show()
    {
        // Nothing is shown when PauseGame returns false; InitGame runs after ShowPanelPoor and
        // needs instance to be set by then.
        if (LTUIInterface.instance.PauseGame())
        {
            GameHelper.ShowPanelPoor(UIManager.instance, PKResultPanel.c_name, 0);
            instance.InitGame();
        }
    }

    /// <summary>
    /// Declared with new, so it hides the base OnEnable; base.OnEnable is called explicitly before
    /// the push for the settlement screen position.
    /// </summary>
    new void OnEnable()
    {
        base.OnEnable();
        PackagePushManage.Show(TypePos.PK赛结算界面);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, PKResultPanel.c_name, false);
    }

    private void InitGame()
    {
        threeStarShow.SetActive(false);

        // Counts every finished PK match, win or lose.
        ChallengeManager.PKGameTimes++;

        winStatusText.text = "";

        tweenAnimation.DORestart();

        confirmButton.SetActive(false);
        backButton.SetActive(false);

        rankShow.gameObject.SetActive(false);
        // Scale starts at zero so that the DOScale in ShowRankTween grows the rank display to full
        // size.
        rankShow.localScale = Vector3.zero;
        backButtonBig.enabled = true;

        // A win extends the win streak and clears the loss streak, and a loss does the reverse.
        // For example, three wins followed by a loss leaves the win streak at 0 and the loss
        // streak at 1.
        if (PKGameRunPanel.instance.GameWinStatus())
        {
            ChallengeManager.PKContinueWinTimes++;
            ChallengeManager.PKContinueLoseTimes = 0;

            logoIconImageSuccess.SetActive(true);
            logoIconImageFailed.SetActive(false);
            GameHelper.SetSpriteCustom(logoImage, logoSuccessImage);
            MusicManager.instance.PKWin();
        }
        else
        {
            ChallengeManager.PKContinueWinTimes = 0;
            ChallengeManager.PKContinueLoseTimes++;

            logoIconImageSuccess.SetActive(false);
            logoIconImageFailed.SetActive(true);
            GameHelper.SetSpriteCustom(logoImage, logoFailedImage);
            MusicManager.instance.PKfail();
        }

        // The video reward button depends on the outcome, so it is set after the win check.
        CheckIosHandle();
    }

    /// <summary>
    /// Reached from OnConfirmClick. Disabling backButtonBig stops that button from responding while
    /// the rank sequence plays; InitGame enables it again on the next Show.
    /// </summary>
    private void ShowRankTween()
    {
        rankShow.gameObject.SetActive(true);
        rankShow.DOScale(Vector3.one, 0.1f);
        BeforeStarStatus();
        backButtonBig.enabled = false;
    }

    /// <summary>
    /// Draws the rank as it stood before this match, then hands over to StarAnimation, which
    /// applies the result.
    /// </summary>
    private void BeforeStarStatus()
    {
        if (PKGameRunPanel.instance.GameWinStatus())
        {
            winStatusText.text = "恭喜达成";
        }
        else
        {
            winStatusText.text = "再接再厉";
        }

        // A final-level rank shows a numeric point counter instead of stars and level badges.
        if (ChallengeManager.UserRank.isFinalLevel == 1)
        {
            levelImageLeft.gameObject.SetActive(false);
            levelImageRight.gameObject.SetActive(false);
            LVImage.gameObject.SetActive(false);

            star.SetActive(false);
            rankPoint.gameObject.SetActive(true);
        }
        else
        {
            levelImageLeft.gameObject.SetActive(true);
            levelImageRight.gameObject.SetActive(true);
            LVImage.gameObject.SetActive(true);

            star.SetActive(true);
            rankPoint.gameObject.SetActive(false);

            RefreshStar(RankLogic.instance.GetWinPointByScore(ChallengeManager.PlayerPoint));
        }

        GameHelper.SetSpriteCustom(levelImageLeft, ChallengeManager.UserRank.RankIconName + "2");
        GameHelper.SetSpriteCustom(levelImageRight, ChallengeManager.UserRank.RankIconName + "2");
        levelImageLeft.SetNativeSize();
        levelImageRight.SetNativeSize();

        string lv = "";
        // Odd rank IDs use the Lv2 sprite and even ones use Lv1; for example, RankID 3 gives Lv2
        // and RankID 4 gives Lv1.
        if (ChallengeManager.UserRank.RankID % 2 == 1)
        {
            lv = "2";
        }
        else
        {
            lv = "1";
        }
        GameHelper.SetSpriteCustom(LVImage, "Lv" + lv);
        LVImage.SetNativeSize();

        // The displayed value is the within-rank point count from GetWinPointByScore, not the raw
        // PlayerPoint.
        playerPoint.text = RankLogic.instance.GetWinPointByScore(ChallengeManager.PlayerPoint).ToString();
        levelRankText.text = ChallengeManager.UserRank.RankName;
        GameHelper.SetSpriteCustom(levelRankImage, ChallengeManager.UserRank.RankIconName);
        levelRankImage.SetNativeSize();

        RankLogic.instance.RetGetBoxNum();
        StartCoroutine(StarAnimation());
    }

    /// <summary>
    /// Each run moves the stored score by one step and rewrites UserRank, PlayerPoint, HighPoint
    /// and UserHighestRank in ChallengeManager.
    /// </summary>
    private IEnumerator StarAnimation()
    {
        RefreshStar(RankLogic.instance.GetWinPointByScore(ChallengeManager.PlayerPoint));
        yield return new WaitForSeconds(starDelayTime);
        MusicManager.instance.PKStar();

        // A win adds one point and a loss removes one without going below zero: 5 becomes 6 on a
        // win, and 0 stays 0 on a loss.
        tempScore = ChallengeManager.PlayerPoint;
        if (PKGameRunPanel.instance.GameWinStatus())
        {
            tempScore++;
        }
        else
        {
            if (tempScore > 0)
                tempScore--;
            else
                tempScore = 0;
        }

        // Rank is recomputed from the new score, so a single point can move the player into a
        // different rank.
        ChallengeManager.UserRank = RankLogic.instance.GetRankByScore(tempScore);
        ChallengeManager.PlayerPoint = tempScore;
        tempPoint = RankLogic.instance.GetWinPointByScore(tempScore);

        // Same final-level layout switch as in BeforeStarStatus, now applied to the new rank.
        if (ChallengeManager.UserRank.isFinalLevel == 1)
        {
            levelImageLeft.gameObject.SetActive(false);
            levelImageRight.gameObject.SetActive(false);
            LVImage.gameObject.SetActive(false);
            star.SetActive(false);
            rankPoint.gameObject.SetActive(true);
        }
        else
        {
            levelImageLeft.gameObject.SetActive(true);
            levelImageRight.gameObject.SetActive(true);
            LVImage.gameObject.SetActive(true);
            star.SetActive(true);
            rankPoint.gameObject.SetActive(false);

            RefreshStar(tempPoint);
        }

        string lv = "";
        if (ChallengeManager.UserRank.RankID % 2 == 1)
        {
            lv = "2";
        }
        else
        {
            lv = "1";
        }
        // A win that leaves zero points within the rank shows the three-star display and holds it
        // for one second before the badges switch to the new rank. In every other case the badges
        // change at once.
        if (PKGameRunPanel.instance.GameWinStatus() && tempPoint == 0)
        {
            threeStarShow.SetActive(true);
            GameObject temp = new GameObject();
            temp.transform.localScale = Vector3.zero;
            yield return new WaitForSeconds(1f);
            Debug.LogError("????");

            GameHelper.SetSpriteCustom(levelImageLeft, ChallengeManager.UserRank.RankIconName + "2");
            GameHelper.SetSpriteCustom(levelImageRight, ChallengeManager.UserRank.RankIconName + "2");
            levelImageLeft.SetNativeSize();
            levelImageRight.SetNativeSize();
            GameHelper.SetSpriteCustom(LVImage, "Lv" + lv);
            LVImage.SetNativeSize();
        }
        else
        {
            GameHelper.SetSpriteCustom(levelImageLeft, ChallengeManager.UserRank.RankIconName + "2");
            GameHelper.SetSpriteCustom(levelImageRight, ChallengeManager.UserRank.RankIconName + "2");
            levelImageLeft.SetNativeSize();
            levelImageRight.SetNativeSize();
            GameHelper.SetSpriteCustom(LVImage, "Lv" + lv);
            LVImage.SetNativeSize();
        }

        // HighPoint only rises: it takes PlayerPoint when that is equal or greater. HighPoint 8
        // with PlayerPoint 9 gives 9, while HighPoint 8 with PlayerPoint 7 keeps 8.
        if (ChallengeManager.HighPoint > ChallengeManager.PlayerPoint)
        {

        }
        else
        {
            ChallengeManager.HighPoint = ChallengeManager.PlayerPoint;
        }
        // UserHighestRank is recomputed from HighPoint on every run, even when HighPoint did not
        // change.
        ChallengeManager.UserHighestRank = RankLogic.instance.GetRankByScore(ChallengeManager.HighPoint);

        playerPoint.text = tempPoint.ToString();
        levelRankText.text = ChallengeManager.UserRank.RankName;
        GameHelper.SetSpriteCustom(levelRankImage, ChallengeManager.UserRank.RankIconName);
        levelRankImage.SetNativeSize();

        RankLogic.instance.RetGetBoxNum();

        // The buttons appear only after the whole sequence, so they cannot be used to leave
        // mid-animation.
        yield return new WaitForSeconds(buttonDelayTime);
        confirmButton.SetActive(true);
        backButton.SetActive(true);
    }

    /// <summary>
    /// Lights the first _point entries of stars and turns the rest off; for example, _point 2 with
    /// three stars lights stars 0 and 1. Zero turns all of them off, and any value at or above
    /// stars.Length lights all of them.
    /// </summary>
    private void RefreshStar(int _point)
    {
        if (_point == 0)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < _point)
                {
                    int temp = i;
                    stars[temp].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
        }
    }

    public void OnCloseClick()
    {
        // The log label joins the rank ID and high score with an underscore; for example, RankID 7
        // and HighPoint 12 give 7_12.
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛结算界面", "返回按钮", ChallengeManager.UserRank.RankID + "_" + ChallengeManager.HighPoint);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0);
        GameHelper.HidePanelPoor(UIManager.instance, PKResultPanel.c_name, false);
    }

    public void OnClose()
    {
        OnCloseClick();
    }

    /// <summary>
    /// Cancel goes through OnClose, so it takes the same path as the close button.
    /// </summary>
    public override void Cancel()
    {
        OnClose();
    }

    public void OnConfirmClick()
    {
        ShowRankTween();
    }

    public void OnConfirmBackClick()
    {
        // Logs the same rank and high-score label as OnCloseClick, but sends the player to the PK
        // main panel instead of ending the game.
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛结算界面", "确定按钮", ChallengeManager.UserRank.RankID + "_" + ChallengeManager.HighPoint);
        LTUIInterface.instance.GoToMenuScenePKMainPanel();

        GameHelper.HidePanelPoor(UIManager.instance, PKResultPanel.c_name, false);
    }

    /// <summary>
    /// Working values for StarAnimation: tempScore is the new total score and tempPoint is its
    /// within-rank point count.
    /// </summary>
    private int tempScore;
    private int tempPoint;

    public GameObject objIosVideoBtn;

    /// <summary>
    /// The video button is offered only after a loss, and only when GameHelper.HasAdType(1) returns
    /// true.
    /// </summary>
    private void CheckIosHandle()
    {
        if (GameHelper.HasAdType(1) && !PKGameRunPanel.instance.GameWinStatus())
        {
            objIosVideoBtn.SetActive(true);
        }
        else
        {
            objIosVideoBtn.SetActive(false);
        }
    }

    public void OnClickVideoBtn()
    {
        // OnVideoPlaySuccess is passed as the completion callback, so the reward depends on
        // ShowDomobVideo invoking it.
        GameHelper.ShowDomobVideo(DomobVideoPosType.PK结算失败, OnVideoPlaySuccess);
        return;
    }

    void OnVideoPlaySuccess()
    {
        // Grants 10 diamonds and shows a tip telling the player so.
        ItemManager.instance.AddItem(ItemID.ITEM_DIAMOND, 10);
        UIManager.instance.showAlertTip("获得10钻石");
        return;
    }
}
