/*
 * Plays a short rank-swap animation after the player passes a target opponent. Refresh fills the
 * player's row with the ChallengeManager name and icon, the target's rank and the AdditionManager
 * score. It fills the other row with the target's name, score and rank plus one. It then starts
 * StartAnim, which swaps the two rank rows, tilts the player's row and closes the panel after
 * about one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class RankChangeUI : IptvPanel {
    public static RankChangeUI instance;
    public Text textPlayerName;
    public Image imgPlayerIcon;
    public Text textPlayerScore;
    public Text textPlayerRank;
    public Transform transPlayerRank;
    public Text textOtherName;
    public Image imgOtherIcon;
    public Text textOtherScore;
    public Text textOtherRank;
    public Transform transOtherRank;

    private Vector3 m_PlayerLocalPos;
    private Vector3 m_OtherLocalPos;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/RankChangeUI");
        instance.Refresh();
       
    }

    void Refresh()
    {
        textPlayerName.text = ChallengeManager.instance.m_PlayerNickName;
        // The player takes over the passed target's rank and the target drops one place: target
        // rank 5 shows 5 for the player and 6 for the other.
        textPlayerRank.text = GameUI.instnce.prePassTarget.rank.ToString();
        textPlayerScore.text = AdditionManager.instance.ScoreTotalCalculation().ToString();
        ImageUtil.SetSprite(imgPlayerIcon, ChallengeManager.instance.m_PlayerIcon);
        textOtherName.text = GameUI.instnce.prePassTarget.nickName;
        textOtherRank.text = (GameUI.instnce.prePassTarget.rank+1).ToString();
        textOtherScore.text =  GameUI.instnce.prePassTarget.score.ToString() ;
        // The integer overload excludes the upper bound, so the opponent gets one of portrait1 to
        // portrait4 at random.
        ImageUtil.SetSprite(imgOtherIcon, "portrait" + Random.Range(1,5));
        // Read before any tween starts so each row can move to the position where the other row
        // began.
        m_PlayerLocalPos = transPlayerRank.localPosition;
        m_OtherLocalPos = transOtherRank.localPosition;

        StartCoroutine(StartAnim());
    }

    IEnumerator StartAnim()
    {
        // Timeline: 0.2 s pause, 0.5 s swap, 0.3 s tilt of the player's row, then close; each wait
        // matches the tween before it.
        yield return new WaitForSeconds(0.2f);

        transPlayerRank.DOLocalMove(m_OtherLocalPos, 0.5f);
        transOtherRank.DOLocalMove(m_PlayerLocalPos, 0.5f);

        yield return new WaitForSeconds(0.5f);
        transPlayerRank.DOLocalRotate(new Vector3(0, 0, -5), 0.3f);
        yield return new WaitForSeconds(0.3f);

        OnClose();
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RankChangeUI", true);
    }


    /// <summary>
    /// Replays the animation with the positions last captured by Refresh; both are Vector3.zero
    /// before any Refresh.
    /// </summary>
    [ContextMenu("test")]
    public void Test()
    {
        StartCoroutine(StartAnim());
    }
}
