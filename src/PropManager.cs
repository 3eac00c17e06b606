/*
 * Runs the timed power-ups of a game run: double coins, magnet, shield and start flight. A Use
 * method either starts a prop for free or spends one owned item. Paid use is subject to a per-run
 * limit unless GameHelper.IsIptv, and with no item the method may pause the game and open the
 * shop. While the game is Running, Update advances each active prop's timer, updates its progress
 * bar and ends the prop when its PropUseState duration is reached.
 */
using UnityEngine;

public partial class PropManager : MonoBehaviour {
    public static PropManager instance;
    
    /// <summary>
    /// Base durations in seconds, compared against sums of Time.deltaTime; GetPropTime multiplies
    /// the first three by 1 plus a bonus.
    /// </summary>
    public static float MaxHelmetTime = 30;//护盾持续时间
    public static float MaxMagnetTime = 10;//吸铁石持续时间
    public static float MaxDoublecoinTime = 10;//双倍金币持续时间
    public static float MaxStartFlyerTime = 5;//开场飞行持续时间

    /// <summary>
    /// 每局免费使用次数
    /// </summary>
    [DortanorInspectorLabel("普通模式下双倍金币最大使用数量")]
    public int m_DoubleMaxUseCount = 1000;
    [DortanorInspectorLabel("竞赛模式下双倍金币最大使用数量")]
    public int m_CompetitionDoubleMaxUseCount = 20;
    [DortanorInspectorLabel("普通模式下吸铁石最大使用数量")]
    public int m_MagnetMaxUseCount = 30;
    [DortanorInspectorLabel("竞赛模式下吸铁石最大使用数量")]
    public int m_CompetitionMagnetMaxUseCount = 20;
    [DortanorInspectorLabel("普通模式下护盾最大使用数量")]
    public int m_ShieldMaxUseCount = 30;
    [DortanorInspectorLabel("竞赛模式下护盾最大使用数量")]
    public int m_CompetitionShieldMaxUseCount = 20;

    //  这里作为每局重置的使用情况
    public PropUseState m_PropUseState;

    /// <summary>
    /// Seconds elapsed for each active prop; each timer goes back to 0 when its prop starts or
    /// expires.
    /// </summary>
    private float i_StartFlyTime = 0f;//count start Fly 
    private float i_MagnetTime = 0f;//count Magnet 
    private float i_ShieldTime = 0f;//count shield 
    private float i_DoubleTime = 0f;//双倍时间

    /// <summary>
    /// Keeps the first instance, so a later copy does not replace it.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }

    /// <summary>
    /// A fresh PropUseState zeroes all flags and counts and recomputes durations from the current
    /// bonuses. This depends on Awake having set instance.
    /// </summary>
    public void InitData() {
        m_PropUseState = new PropUseState();
        m_PropUseState.InitData();
        BearUIManager.getInstance().mInf.IsShowShieldParticle(false) ;
    }

    void Update() {
        // Timers advance only while Running, so a pause, such as the one that opens the shop,
        // freezes every prop.
        if (Master.gameState == GameState.Running) {
            if (m_PropUseState.isDoubleCoin) {
                // Example: with a 10 s duration, after 4 s the bar shows 1 - 4/10 = 0.6.
                i_DoubleTime += Time.deltaTime;
                if (i_DoubleTime >= m_PropUseState.m_DoubleTime) {
                    m_PropUseState.isDoubleCoin = false;
                    i_DoubleTime = 0;
                    GameUI.instnce.IsShowPropProgress(PropType.DoubleCoin, false);
                    
                } 
                if (GameUI.instnce != null) {
                    GameUI.instnce.SetPropProgress(PropType.DoubleCoin, 1 - i_DoubleTime / m_PropUseState.m_DoubleTime);
                }
            }

            if (m_PropUseState.isMagent) {
                i_MagnetTime += Time.deltaTime;
                if (i_MagnetTime >= m_PropUseState.m_MagnetTime) {
                    m_PropUseState.isMagent = false;
                    i_MagnetTime = 0;
                    GameUI.instnce.IsShowPropProgress(PropType.Magnet, false);
                    m_PropUseState.isFreeShield = false;
                    
                }
                else{
                    if (GameUI.instnce != null) {
                        GameUI.instnce.SetPropProgress(PropType.Magnet, 1 - i_MagnetTime / m_PropUseState.m_MagnetTime);
                    }
                } 
                    
                
                
            }

            if (m_PropUseState.isShield) {
                i_ShieldTime += Time.deltaTime;
                if (i_ShieldTime >= m_PropUseState.m_ShieldTime) {
                    m_PropUseState.isShield = false;
                    i_ShieldTime = 0;
                    // Expiry also hides the shield particle that the Use path turned on.
                    BearUIManager.getInstance().mInf.IsShowShieldParticle(false);
                    GameUI.instnce.IsShowPropProgress(PropType.Shield, false);
                } else {
                    if (GameUI.instnce != null) {
                        GameUI.instnce.SetPropProgress(PropType.Shield, 1 - i_ShieldTime / m_PropUseState.m_ShieldTime);
                    }
                }
                
            }
            
            // Start flight has no progress bar; only its flag times out here.
            if (m_PropUseState.isStartFly) {
                i_StartFlyTime += Time.deltaTime;
                if (i_StartFlyTime >= m_PropUseState.m_StartFlyTime) {
                    m_PropUseState.isStartFly = false;
                    i_StartFlyTime = 0;
                }
            }
        }
    }
    
    /// <summary>
    /// 获取道具持续时间
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public float GetPropTime(PropType _type) {
        float time = 0f;
        switch (_type) {
            case PropType.DoubleCoin:
                // Example: a bonus of 0.5 turns the 10 s base into 10 * 1.5 = 15 s.
                time = MaxDoublecoinTime * (1 + AdditionManager.instance.GetPropTimeAddition(AdditionType.双倍金币时间));
                break;
            case PropType.Shield:
                time = MaxHelmetTime * (1 + AdditionManager.instance.GetPropTimeAddition(AdditionType.护盾时间));
                break;
            case PropType.Magnet:
                time = MaxMagnetTime * (1 + AdditionManager.instance.GetPropTimeAddition(AdditionType.吸铁石时间));
                break;
            case PropType.StartFlyer:
                // The start flight length comes straight from AdditionManager, with no base
                // multiplier.
                time = AdditionManager.instance.GetStartFlyTimeAddition(AdditionType.开场飞行时间);
                break;
        }
        // Any other PropType gives 0.
        return time;
    }

    /// <summary>
    /// 使用吸铁石道具
    /// </summary>
    /// <param name="_isFree">是否是免费使用</param>
    /// <returns>返回使用结果 是否符合使用</returns>
    public bool UseMagnet(bool _isFree,bool showBuy = true) {
        // A free use spends no item and adds nothing to the use count.
        if (_isFree) {
            // Zeroing the timer makes a repeat use restart the full duration rather than add to
            // what is left.
            i_MagnetTime = 0;
            m_PropUseState.isMagent = true;
            GameUI.instnce.IsShowPropProgress(PropType.Magnet, true);

            
            return true;
        } else {
            Item _item = ItemManager.instance.GetItem((int)ItemID.磁铁);
            int count = 0;
            // At least one owned item is required. The limit test is >=, so a limit of N allows
            // exactly N paid uses per run.
            if (_item.Count > 0) {
                if (!GameHelper.IsIptv) {
                    count = m_MagnetMaxUseCount;

                    if (m_PropUseState.m_MagnetUseCount >= count) {
                        UIManager.instance.showAlertTip("此道具每局限制使用" + count + "次");
                        return false;
                    }
                }

                i_MagnetTime = 0;
                m_PropUseState.isMagent = true;
                m_PropUseState.m_MagnetUseCount++;
                // One item is spent and the use is reported to achievements only after the limit
                // check passes.
                ItemManager.instance.AddItem((int)ItemID.磁铁, -1);
                AchievementManager.instance.useItem();
                
                
                return true;
            } else {
                // With showBuy, the game is paused and the previous state is kept in
                // Master.preGameState. The shop then opens with OpenShopUICallBack, which sets the
                // state back to Running.
                if (showBuy) {
                    Master.preGameState = Master.gameState;
                    Master.gameState = GameState.Pause;
                    ShopUI.Show(OpenShopUICallBack, false);
                }
                return false;
            }
        }
    }

    /// <summary>
    /// 使用护盾
    /// </summary>
    /// <param name="_isFree">是否是免费使用</param>
    /// <returns>返回使用结果 是否符合使用</returns>
    public bool UseShield(bool _isFree,bool showBuy = true) {
        if (_isFree) {
            i_ShieldTime = 0;
            m_PropUseState.isShield = true;
            // Marks this shield as free; OnDestroyShield and magnet expiry clear this flag.
            m_PropUseState.isFreeShield = true;
            BearUIManager.getInstance().mInf.IsShowShieldParticle(true);
            
            return true;
        } else {
            Item _item = ItemManager.instance.GetItem((int)ItemID.护盾);
            int count = 0;
            if (_item.Count > 0) {
                if (!GameHelper.IsIptv) {
                    count = m_ShieldMaxUseCount;

                    if (m_PropUseState.m_ShieldUseCount >= count) {
                        UIManager.instance.showAlertTip("此道具每局限制使用" + count + "次");
                        return false;
                    }
                }

                i_ShieldTime = 0;
                m_PropUseState.isShield = true;
                m_PropUseState.m_ShieldUseCount++;
                BearUIManager.getInstance().mInf.IsShowShieldParticle(true);
                ItemManager.instance.AddItem((int)ItemID.护盾, -1);
                AchievementManager.instance.useItem();
                
                return true;
            } else {
                if (showBuy) {
                    Master.preGameState = Master.gameState;
                    Master.gameState = GameState.Pause;

                    ShopUI.Show(OpenShopUICallBack, false);
                }
                return false;
            }
        }
    }

    /// <summary>
    /// 使用双倍金币道具
    /// </summary>
    /// <param name="_isFree">是否是免费使用</param>
    /// <returns>返回使用结果 是否符合使用</returns>
    public bool UseDoubleCoin(bool _isFree,bool showBuy = true) {
        if (_isFree) {
            i_DoubleTime = 0;
            m_PropUseState.isDoubleCoin = true;
            // Free double coins still count toward m_DoubleCoinUseCount, so they use up part of
            // the per-run limit on paid uses.
            m_PropUseState.m_DoubleCoinUseCount++;
            return true;
        } else {
            Item _item = ItemManager.instance.GetItem((int)ItemID.双倍金币);
            int count = 0;
            if (_item.Count > 0) {
                if (!GameHelper.IsIptv) {

                    count = m_DoubleMaxUseCount;

                    if (m_PropUseState.m_DoubleCoinUseCount >= count) {
                        UIManager.instance.showAlertTip("此道具每局限制使用" + count + "次");
                        return false;
                    }
                }
                i_DoubleTime = 0;
                m_PropUseState.isDoubleCoin = true;
                m_PropUseState.m_DoubleCoinUseCount++;
                ItemManager.instance.AddItem((int)ItemID.双倍金币, -1);
                
                AchievementManager.instance.useItem();
                return true;
            } else {
                if (showBuy) {
                    Master.preGameState = Master.gameState;
                    Master.gameState = GameState.Pause;

                    ShopUI.Show(OpenShopUICallBack, false);
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Ends every prop at once. InitData zeroes flags and counts and re-reads durations, the timers
    /// are zeroed, and the bars and shield particle are hidden.
    /// </summary>
    public  void StopAll() {
        m_PropUseState.InitData();

        i_StartFlyTime = 0; 
        i_MagnetTime = 0; 
        i_ShieldTime = 0; 
        i_DoubleTime = 0;

        if (GameUI.instnce != null) {
            GameUI.instnce.IsShowPropProgress(PropType.Shield, false);
            GameUI.instnce.IsShowPropProgress(PropType.Magnet, false);
            GameUI.instnce.IsShowPropProgress(PropType.DoubleCoin, false);
        }
        
        BearUIManager.getInstance().mInf.IsShowShieldParticle(false);
    }

    /// <summary>
    /// Resumes to Running whatever preGameState held. The game mode is restored from preGameMode
    /// only when that mode is BossFly.
    /// </summary>
    void OpenShopUICallBack() {
        Master.gameState = GameState.Running;
        if (Master.preGameMode == GameMode.BossFly)
        {
            Master.gameMode = Master.preGameMode;
        }
        MusicManager.self.ContinueBackMusic();
    }

    /// <summary>
    /// Ends a shield before its timer runs out. It clears both shield flags, the timer, the
    /// particle and the bar, and it also drops GameUI's pet-skill shield flag.
    /// </summary>
    public void OnDestroyShield() {
        m_PropUseState.isShield = false;
        m_PropUseState.isFreeShield = false;
        i_ShieldTime = 0;
        BearUIManager.getInstance().mInf.IsShowShieldParticle(false);
        GameUI.instnce.IsShowPropProgress(PropType.Shield, false);

        if (GameUI.instnce.is_PetSkillShield) {
            GameUI.instnce.is_PetSkillShield = false;
        }
    }

    public void OnStartFly() {
        // Ignored while a start flight is active, so repeated calls do not restart it. The flight
        // length passed to StartFly comes from GetPropTime, the same source as m_StartFlyTime.
        if (!m_PropUseState.isStartFly)
        {
            m_PropUseState.isStartFly = true;
            i_StartFlyTime = 0;
            MusicManager.self.PlayFly();
            BearUIManager.getInstance().mInf.StartFly(50, 40, instance.GetPropTime(PropType.StartFlyer),2);
        }
    }
}




/// <summary>
/// 道具使用情况
/// </summary>
public class PropUseState {
    /// <summary>
    /// Active flag for each prop; Update in PropManager clears each one when its timer reaches the
    /// matching duration below.
    /// </summary>
    public bool isDoubleCoin;
    public bool isMagent;
    public bool isShield;
    public bool isFreeShield;
    public bool isStartFly;
    //道具使用次数
    public int m_DoubleCoinUseCount = 0;
    public int m_MagnetUseCount = 0;
    public int m_ShieldUseCount = 0;
    public int m_StartFlyCount = 0;
    //道具使用时间
    public float m_StartFlyTime = 0f;
    public float m_MagnetTime = 0f;
    public float m_ShieldTime = 0f;
    public float m_DoubleTime = 0f;

    /// <summary>
    /// Reads durations through PropManager.instance, so that instance must already exist. Durations
    /// stay fixed for the run at the bonuses current when this runs.
    /// </summary>
    public void InitData() {
        isDoubleCoin = false;
        isMagent = false;
        isShield = false;
        isStartFly = false;
        isFreeShield = false;
        m_DoubleCoinUseCount = 0;
        m_MagnetUseCount = 0;
        m_ShieldUseCount = 0;
        m_StartFlyCount = 0;
        m_StartFlyTime = PropManager.instance.GetPropTime(PropType.StartFlyer);
        m_MagnetTime = PropManager.instance.GetPropTime(PropType.Magnet);
        m_ShieldTime = PropManager.instance.GetPropTime(PropType.Shield);
        m_DoubleTime = PropManager.instance.GetPropTime(PropType.DoubleCoin);
    }
     
}
