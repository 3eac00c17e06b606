/*
 * Coordinates boss fights as a scene-wide singleton set in Awake. isCreateBoss rolls against the
 * config for the current scene and stores the matching BossInfo. StartBoss then either enters the
 * boss scene or spawns the boss. The boss's controller drives the fight and calls back here for
 * sound effects and for EndBoss, which restores normal mode, leaves the boss scene, records the
 * win and removes the boss.
 */
using UnityEngine;
using System;

public class BossManager : MonoBehaviour
{
    public static BossManager self;

    /// <summary>
    /// Boss 飞碟
    /// </summary>
    public GameObject BossFly;

    /// <summary>
    /// Boss碎片
    /// </summary>
    public GameObject BossShan;

    /// <summary>
    /// 城市BOSS
    /// </summary>
    public GameObject BossCity;

    /// <summary>
    /// Boss 飞进屏幕音效
    /// </summary>
    public string enterstr;

    /// <summary>
    /// Boss受伤音效
    /// </summary>
    public string hurtstr;

    /// <summary>
    /// Boss死亡音效
    /// </summary>
    public string diestr;

    /// <summary>
    /// BOSS战开始音乐
    /// </summary>
    public AudioClip neverGiveUp;

    public GameObject boss = null;

    public bool isBeatCurThemeBoss = false;

    private Transform playerTrans;

    public BossInfo curBossInfo;

    public BossInfo[] bossConfig;

    AudioSource m_audio;

    void Awake()
    {
        self = this;
        m_audio = GetComponent<AudioSource>();
    }




    /// <summary>
    /// 是否达到BOSS生成条件
    /// </summary>
    /// <returns>如果生成BOSS，返回true; 否则, false.</returns>
    public bool isCreateBoss()
    {
        // Entries are tried in order, and each one whose scene id matches gets its own roll; the
        // first that passes is kept. val is 0 to 99, so a probability of 30 passes for 31 of the
        // 100 values.
        for (int i=0; i<bossConfig.Length; i++)
        {
            BossInfo b = bossConfig[i];
            if (b.createBossSceneId ==
                MapManager.Instance.mapRandom.SceneID)
            {
                int val = UnityEngine.Random.Range(0, 100);
                if( val <= b.createBossProbability )
                {
                    curBossInfo = b;
                    return true;
                }
            }
        }
        return false;
    }

    public void StartBoss(BossState state)
    {
        switch (state)
        {
            case BossState.EnterScene:
                MapManager.Instance.EnterBossScene();
                break;
            case BossState.BossFly:
                createBoss();
                break;
        }
    }

    void createBoss()
    {
        playerTrans = PlayerControl.self.transform;
        IBossController controller = null;
        switch( curBossInfo.bossType )
        {
            case BossType.ForestBoss:
                {
                    // The forest boss appears 40 units above and 40 behind the player, facing the
                    // player's direction.
                    boss = Instantiate(BossFly,
                                   playerTrans.position + playerTrans.up * 40 - playerTrans.forward * 40,
                                   playerTrans.rotation) as GameObject;
                    controller = boss.GetComponent<BossControl>();
                    controller.FlyIntoScreen();
                    break;
                }
            case BossType.CityBoss:
                {
                    // The city boss spawns at the BornPos child of the current map, so that map
                    // needs one.
                    boss = Instantiate(BossCity, 
                                       MapManager.Instance.curMap.transform.Find("BornPos").position,
                                       MapManager.Instance.curMap.transform.Find("BornPos").rotation) as GameObject;
                    controller = boss.GetComponent<BossCityControl>();
                    break;
                }
        }
        // An unmatched bossType leaves controller null, so nothing is started.
        if (controller != null)
            controller.FlyIntoScreen();
    }

    public void EndBoss()
    {
        Master.gameMode = GameMode.Normal;
        MapManager.Instance.LeaveBossScene();

        
        // DefeatBoss is reported only on the first win and only while in Play. The flags set after
        // it keep later calls from reporting again.
        if (!PlayerControl.self.isDefeatBoss && Master.gameState == GameState.Play)
        {
            if (PriviVelManager.getInstance().mInf != null)
                PriviVelManager.getInstance().mInf.DefeatBoss();
        }
        PlayerControl.self.isDefeatBoss = true;
        isBeatCurThemeBoss = true;
        if (boss != null)
        {
            Destroy(boss, 1);
        }
    }

    public void PlayBossEnter()
    {
        // Sounds play only when a MusicManager instance exists.
        if(MusicManager.self)
            MusicManager.PlayOneShot(m_audio, enterstr, false, 0);
    }

    public void PlayBossHurt()
    {
		if(MusicManager.self)
		{
        	MusicManager.PlayOneShot(m_audio, hurtstr, false, 0);
		}
    }

    public void PlayBossDie()
    {
		if(MusicManager.self)
		{
        	MusicManager.PlayOneShot(m_audio, diestr, false, 0);
		}
    }
}
