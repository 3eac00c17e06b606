/*
 * Runs the versus screen before an endless-mode game and the result views after it, picking a view
 * from ChallengeManager.vsUIState. Show opens the panel 500 above GetTopPanelZ and calls Refresh.
 * Refresh calls GetSinglePKData, fills the player's side, hides the result elements and dispatches
 * through RefreshPage. The Match view shows the reward and spins three enemy portraits in IconAnim
 * until they land on the opponent's image index; then SetEnemyInfo reveals the opponent and
 * StartGame hides the panel and starts the game. Win, Lose and Wait fill the opponent's side at
 * once, and Win also grants the reward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class VSUI : IptvPanel {
    public static VSUI instance;
    public Image imgPlayerIcon;
    public Text textPlayerName;
    public Text textFightValue;
    public GameObject objOtherPlayerFightValue;
    public Text textOtherPlayerName;
    public Text textOtherPlayerFightValue;

    public Image imgReward;
    public Text textReward;
    public GameObject objImageDesc;
    public GameObject objImageVS;

    public GameObject objImageEffect;
    public GameObject objImageEffect2;
    public DOTweenAnimation ImageEffectAnim;
    public DOTweenAnimation ImageEffect2Anim;

    public GameObject objRewardInfo;
    public GameObject objWinInfo;
    public GameObject objLoseInfo;
    public GameObject objWaitInfo;
    public GameObject objSureBtn;

    public Image imgWinReward;
    public Text textWinReward;
    /// <summary>
    /// Three images used as a vertical reel during matching; index 0 also shows the opponent in the
    /// result views.
    /// </summary>
    public Image[] m_EnemyIcons = new Image[3];
    /// <summary>
    /// Steps in IconAnim. The last four are fixed slowing steps, and m_ToltalTime is spread over
    /// the rest.
    /// </summary>
    public int m_RotateCount = 30;
    /// <summary>
    /// With the defaults, 3 s over 26 fast steps gives about 0.115 s per step.
    /// </summary>
    public float m_ToltalTime = 3;
    /// <summary>
    /// Reel slot offsets on local Y: +m_Gap above, 0 in the centre, -m_Gap below.
    /// </summary>
    public float m_Gap = 160;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/VSUI", UIManager.instance.GetTopPanelZ() + 500);
        instance.Refresh();
         }

    public void OnHide()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/VSUI", true);
    }

    void Refresh()
    {
        // Called before any view reads singleEnemyPKInfo or GetVirtualCompat.
        ChallengeManager.instance.GetSinglePKData();
        ImageUtil.SetSprite(imgPlayerIcon, ChallengeManager.instance.m_PlayerIcon);
        textPlayerName.text = ChallengeManager.instance.m_PlayerNickName;
        textFightValue.text = FightValueManger.instance.GetTotalFightValue().ToString();


        // Each view turns on only what it needs. objImageDesc and objImageVS are not reset here.
        objRewardInfo.SetActive(false);
        objWinInfo.SetActive(false);
        objLoseInfo.SetActive(false);
        objWaitInfo.SetActive(false);
        objSureBtn.SetActive(false);
        objImageEffect.SetActive(false);
        objImageEffect2.SetActive(false);
        RefreshPage();
    }

    void RefreshWin()
    {
        ChallengeType _challengeType = ChallengeManager.instance.m_ChallengeType;
        string _rewardStrs = ChallengeManager.instance.GetReward(_challengeType);
        // The reward string is "itemId_count", so "1001_5" shows item 1001's sprite with "x5". A
        // string without '_' makes reading _datas[1] throw.
        string[] _datas = _rewardStrs.Split('_');
        Item _item = ItemManager.instance.GetItem(int.Parse(_datas[0]));
        ImageUtil.SetSprite(imgWinReward, _item.spriteName);
        textWinReward.text = "x" + _datas[1];

        objWinInfo.SetActive(true);
        objSureBtn.SetActive(true);
        // Runs every time the Win view is built.
        ChallengeManager.instance.GiveReward(_challengeType);

        ImageUtil.SetSprite(imgPlayerIcon, ChallengeManager.instance.m_PlayerIcon);

        objImageDesc.SetActive(false);
        textOtherPlayerName.text = ChallengeManager.instance.singleEnemyPKInfo.nickName;
        textOtherPlayerName.gameObject.SetActive(true);
        // In the Win view the opponent gets the "portraitl" sprite and the player the plain one;
        // the Lose and Wait views reverse this.
        ImageUtil.SetSprite(m_EnemyIcons[0], "portraitl" + ChallengeManager.instance.singleEnemyPKInfo.imageIndex);
        textOtherPlayerFightValue.text = ChallengeManager.instance.GetVirtualCompat().ToString();
        objOtherPlayerFightValue.gameObject.SetActive(true);
        objImageVS.SetActive(true);
        objImageEffect.SetActive(true);
        objImageEffect2.SetActive(true);
    }

    void RefreshLose()
    {
        objLoseInfo.SetActive(true);
        objSureBtn.SetActive(true);
        objImageDesc.SetActive(false);
        // Strips the "portrait" prefix and keeps the suffix, so "portrait3" becomes "portraitl3".
        string _str = "portraitl" + ChallengeManager.instance.m_PlayerIcon.Substring("portrait".Length);
        ImageUtil.SetSprite(imgPlayerIcon, _str);
        textOtherPlayerName.text = ChallengeManager.instance.singleEnemyPKInfo.nickName;
        textOtherPlayerName.gameObject.SetActive(true);
        ImageUtil.SetSprite(m_EnemyIcons[0], "portrait" + ChallengeManager.instance.singleEnemyPKInfo.imageIndex);
        textOtherPlayerFightValue.text = ChallengeManager.instance.GetVirtualCompat().ToString();
        objOtherPlayerFightValue.gameObject.SetActive(true);
        objImageVS.SetActive(true);
        objImageEffect.SetActive(true);
        objImageEffect2.SetActive(true);
    }

    void RefreshWait()
    {
        objWaitInfo.SetActive(true);
        objSureBtn.SetActive(true);
        string _str = "portraitl" + ChallengeManager.instance.m_PlayerIcon.Substring("portrait".Length);
        ImageUtil.SetSprite(imgPlayerIcon, _str);
        objImageDesc.SetActive(false);
        textOtherPlayerName.text = ChallengeManager.instance.singleEnemyPKInfo.nickName;
        textOtherPlayerName.gameObject.SetActive(true);
        ImageUtil.SetSprite(m_EnemyIcons[0], "portrait" + ChallengeManager.instance.singleEnemyPKInfo.imageIndex);
        textOtherPlayerFightValue.text = ChallengeManager.instance.GetVirtualCompat().ToString();
        objOtherPlayerFightValue.gameObject.SetActive(true);
        objImageVS.SetActive(true);
        objImageEffect.SetActive(true);
        objImageEffect2.SetActive(true);

    }

    void RefreshMatch()
    {
        RefreshReward();
        objRewardInfo.SetActive(true);
        // Gives all three reel images a starting sprite before the spin.
        SetRandomImageIcon(m_EnemyIcons[0]);
        SetRandomImageIcon(m_EnemyIcons[1]);
        SetRandomImageIcon(m_EnemyIcons[2]);
        StartCoroutine(IconAnim());
    }


    void RefreshPage()
    {
        switch (ChallengeManager.instance.vsUIState)
        {
            case VSState.Match:
                RefreshMatch();
                break;
            case VSState.Lose:
                RefreshLose();
                break;
            case VSState.Win:
                RefreshWin();
                break;
            case VSState.Wait:
                RefreshWait();
                break;
				// A state with no case leaves only the hidden layout from Refresh.
				default:
					break;
        }
    }

    void RefreshReward()
    {
        ChallengeType _challengeType  = ChallengeManager.instance.m_ChallengeType;
        string _rewardStrs = ChallengeManager.instance.GetReward(_challengeType);
        string[] _datas = _rewardStrs.Split('_');
        Item _item = ItemManager.instance.GetItem(int.Parse(_datas[0]));
        ImageUtil.SetSprite(imgReward, _item.spriteName);
        textReward.text = "x" + _datas[1];
    }

    void SetEnemyInfo()
    {
        objImageDesc.SetActive(false);
        textOtherPlayerName.text = ChallengeManager.instance.singleEnemyPKInfo.nickName;
        textOtherPlayerName.gameObject.SetActive(true);
        textOtherPlayerFightValue.text = ChallengeManager.instance.GetVirtualCompat().ToString();
        objOtherPlayerFightValue.gameObject.SetActive(true);
        objImageVS.SetActive(true);
        objImageEffect.SetActive(true);
        objImageEffect2.SetActive(true);
        ImageEffectAnim.DORewind();
        ImageEffectAnim.DOPlay();
        ImageEffect2Anim.DORewind();
        ImageEffect2Anim.DOPlay();
    }

    void SetRandomImageIcon(Image _img)
    {
        // Integer Range excludes 7, so sprites run from portrait1 to portrait6.
        int _index = Random.Range(1, 7);
        ImageUtil.SetSprite(_img, "portrait" + _index);
    }

    /// <summary>
    /// Each step, the image entering the centre gets a new random sprite, the centre image moves
    /// up, and the top image jumps below in 0.001 s. The roles rotate through the three images with
    /// i % 3.
    /// </summary>
    IEnumerator IconAnim()
    {
        // Dividing by m_RotateCount - 4 spreads the total time over the fast steps only.
        // m_RotateCount must exceed 4.
        float _timeGap = m_ToltalTime / (m_RotateCount - 4);

        for (int i = 0; i < m_RotateCount; i++)
        {
            if (i < m_RotateCount - 4)
            {
                if (i % 3 == 0)
                {
                    SetRandomImageIcon(m_EnemyIcons[1]);

                    m_EnemyIcons[0].transform.DOLocalMoveY(m_Gap, _timeGap);
                    m_EnemyIcons[1].transform.DOLocalMoveY(0f, _timeGap);
                    m_EnemyIcons[2].transform.DOLocalMoveY(-m_Gap, 0.001f);
                }
                else if (i % 3 == 1)
                {
                    SetRandomImageIcon(m_EnemyIcons[2]);
                    m_EnemyIcons[0].transform.DOLocalMoveY(-m_Gap, 0.001f);
                    m_EnemyIcons[1].transform.DOLocalMoveY(m_Gap, _timeGap);
                    m_EnemyIcons[2].transform.DOLocalMoveY(0f, _timeGap);
                }
                else if (i % 3 == 2)
                {
                    SetRandomImageIcon(m_EnemyIcons[0]);
                    m_EnemyIcons[0].transform.DOLocalMoveY(0f, _timeGap);
                    m_EnemyIcons[1].transform.DOLocalMoveY(-m_Gap, 0.001f);
                    m_EnemyIcons[2].transform.DOLocalMoveY(m_Gap, _timeGap);
                }
                // The wait equals the tween duration, so each move finishes before the next one
                // starts.
                yield return new WaitForSeconds(_timeGap);
            }
            else if (i == m_RotateCount - 4)
            {
                SetRandomImageIcon(m_EnemyIcons[0]);
                m_EnemyIcons[0].transform.DOLocalMoveY(0f, 0.2f);
                m_EnemyIcons[1].transform.DOLocalMoveY(-m_Gap, 0.001f);
                m_EnemyIcons[2].transform.DOLocalMoveY(m_Gap, 0.2f);
                yield return new WaitForSeconds(0.2f);
            }
            else if (i == m_RotateCount-3)
            {
                SetRandomImageIcon(m_EnemyIcons[1]);
                m_EnemyIcons[0].transform.DOLocalMoveY(m_Gap, 0.4f);
                m_EnemyIcons[1].transform.DOLocalMoveY(0, 0.4f);
                m_EnemyIcons[2].transform.DOLocalMoveY(-m_Gap, 0.001f);
                yield return new WaitForSeconds(0.4f);
            }
            else if (i == m_RotateCount-2)
            {
                SetRandomImageIcon(m_EnemyIcons[2]);
                m_EnemyIcons[0].transform.DOLocalMoveY(-m_Gap, 0.001f);
                m_EnemyIcons[1].transform.DOLocalMoveY(m_Gap, 0.5f);
                m_EnemyIcons[2].transform.DOLocalMoveY(0, 0.5f);

                yield return new WaitForSeconds(0.5f);
            }
            else if (i == m_RotateCount-1)
            {
                // The last image set is the opponent's real portrait. It overshoots to 0.3 * m_Gap
                // (48 with the default 160) over 0.6 s, then settles at 0 in 0.2 s.
                ImageUtil.SetSprite(m_EnemyIcons[0], "portrait"+ChallengeManager.instance.singleEnemyPKInfo.imageIndex);
                m_EnemyIcons[0].transform.DOLocalMoveY(0.3f*m_Gap, 0.6f);
                m_EnemyIcons[1].transform.DOLocalMoveY(-m_Gap, 0.001f);
                m_EnemyIcons[2].transform.DOLocalMoveY(m_Gap, 0.6f);
                yield return new WaitForSeconds(0.6f);

                m_EnemyIcons[0].transform.DOLocalMoveY(0f, 0.2f);
                yield return new WaitForSeconds(0.2f);

                // SetEnemyInfo rewinds both effect tweens before playing them, so they restart on
                // every match.
                SetEnemyInfo();
                StartCoroutine(StartGame());
            }
        }
    }

    IEnumerator StartGame()
    {
        // Leaves the revealed opponent on screen for 0.5 s before the panel closes.
        yield return new WaitForSeconds(0.5f);

        // OnHide also plays the button click sound. Props are initialised before StartGame1 starts
        // the endless game.
        OnHide();
        PropManager.instance.InitData();

        BearUIManager.getInstance().mInf.StartGame1(GAME_TYPE.EndLess);
        // The start video plays only when IsShowStartScene returns true.
        if ((BearUIManager.getInstance().mInf.IsShowStartScene()))
        {
            BearUIManager.getInstance().mInf.StartVideo();
        }

    }
}
