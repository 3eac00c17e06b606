/*
 * Runs the flying-saucer boss as a state machine that Update steps only while the game is in Play.
 * FlyIntoScreen sets the target and wave settings. FlyInto eases the boss out ahead of the player
 * for one second. Attack then pins it at that distance, 40 units above the map start height, and
 * fires timed bomb waves through coroutines that drop bombs and sometimes a weapon into the
 * current map. GetHurt counts down blood, and Die plays the saucer's fall, schedules the object's
 * removal and calls BossManager.EndBoss once.
 */
using UnityEngine;
using System.Collections;

public class BossControl : MonoBehaviour, IBossController
{
    enum State
    {
        None,
        FlyInto,
        Attack,
        Die,
        OutScreen
    }

    /// <summary>
    /// 目标
    /// </summary>
    public Transform target;
    /// <summary>
    /// 当前的BOSS
    /// </summary>
    public GameObject boss;
    /// <summary>
    /// 地刺
    /// </summary>
    public GameObject bomb;
    /// <summary>
    /// 武器
    /// </summary>
    public GameObject weapon;
    /// <summary>
    /// 当前状态
    /// </summary>
    private State state;
    /// <summary>
    /// Boss与玩家之间的距离
    /// </summary>
    private float distance;
    /// <summary>
    /// Boss与玩家之间的目标距离
    /// </summary>
    private float targetDis;
    /// <summary>
    /// 累积时间
    /// </summary>
    private float time;
    /// <summary>
    /// 生成地刺的个数
    /// </summary>
    private int bombNum;
    /// <summary>
    /// 生成地刺的总数量
    /// </summary>
    private int TotalBomb;
    /// <summary>
    /// 下一波地刺生成的间隔时间
    /// </summary>
    private float attackGap;
    /// <summary>
    /// Boss飞碟
    /// </summary>
    public GameObject flyer;
    private int blood = 6;
    private bool dying;

    Animation bossAni;
    Transform self;
    Animation flyerAni;

    void Awake()
    {
        self = transform;
        bossAni = boss.GetComponent<Animation>();
        flyerAni = flyer.GetComponent<Animation>();
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (Master.gameState != GameState.Play)
            return;

        switch (state)
        {
            case State.FlyInto:
                // time counts only seconds spent in Play. After one second the boss switches to
                // Attack and resets time, so the first wave waits a full attackGap.
                time += Time.deltaTime;
                if (time > 1)
                {
                    time = 0;
                    state = State.Attack;
                    BossManager.self.PlayBossEnter();
                }
                // On a new instance distance starts at 0 and closes toward 350 by a
                // frame-rate-dependent share. At 60 fps the factor is about 0.033, so after the
                // one-second entry it is near 304, and Attack keeps that value unchanged.
                distance = Mathf.Lerp(distance, targetDis, Time.deltaTime * 2);
                Vector3 dir = target.position - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.forward * distance;
                // Height is fixed 40 above the player's mapStartPoint, so the boss keeps a steady
                // altitude whatever the player's own height.
                dir.y = PlayerControl.self.mapStartPoint.y + 40;
                self.position = dir;
                break;
            case State.Attack:
                Vector3 atkdir = target.position - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.forward * distance;
                atkdir.y = PlayerControl.self.mapStartPoint.y + 40;
                self.position = atkdir;
                time += Time.deltaTime;
                // attackGap starts at 2 seconds and drops 0.05 per wave, floored at 1.2 from the
                // 16th wave.
                if (time > attackGap)
                {
                    bombNum++;
                    attackGap -= 0.05f;
                    attackGap = Mathf.Max(1.2f, attackGap);
                    // This is checked before the > 10 test. Once bombNum passes TotalBomb / 2 (10
                    // to 14 for a total of 20 to 29), every wave is CreateBomb3, and a total of 20
                    // or 21 skips CreateBomb2 entirely.
                    if (bombNum > TotalBomb / 2)
                    {
                        bossAni.Play("DoubleBomb");
                        bossAni.PlayQueued("FlyIdle");
                        StartCoroutine("CreateBomb3");
                    }
                    else if (bombNum > 10)
                    {
                        if (Random.Range(0, 2) == 0)
                            bossAni.Play("LeftBomb");
                        else
                            bossAni.Play("RightBomb");
                        bossAni.PlayQueued("FlyIdle");
                        StartCoroutine("CreateBomb2");
                    }
                    else
                    {
                        if (Random.Range(0, 2) == 0)
                            bossAni.Play("LeftBomb");
                        else
                            bossAni.Play("RightBomb");
                        StartCoroutine("CreateBomb1");
                    }
                    time = 0;
                }
                break;
            case State.OutScreen:
                Master.gameMode = GameMode.Normal;
                Destroy(gameObject, 2);
                break;
            case State.Die:
                Vector3 killdir = target.position - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.forward * distance;
                killdir.y = PlayerControl.self.mapStartPoint.y + 40;
                self.position = killdir;
                // FallOff, the destroy request and EndBoss run once on entering Die; the position
                // still follows every frame.
                if (!dying)
                {
                    dying = true;
                    flyerAni.Play("FallOff");
                    // The object is removed when FallOff finishes. EndBoss also destroys
                    // BossManager.boss after 1 second, so when that field holds this object the
                    // shorter delay wins.
                    Destroy(gameObject, flyerAni["FallOff"].length);
                    BossManager.self.EndBoss();
                }
                break;
        }
    }

    public void FlyIntoScreen()
    {
        // Must run before Update reaches FlyInto, since target is read there. TotalBomb is 20 to
        // 29 and the first gap is 2 seconds.
        target = PlayerControl.self.transform;
        state = State.FlyInto;
        targetDis = 350;
        attackGap = 2;
        TotalBomb = Random.Range(20, 30);
    }

    IEnumerator CreateBomb1()
    {
        yield return new WaitForSeconds(0.5f);
        // Half a second after the wave starts, one bomb drops at lateral offset curPath * MaxShift
        // along the player's right. It is parented to the current map with its rotation reset to
        // the map's.
        GameObject g = Instantiate(bomb, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g.transform.parent = MapManager.Instance.curMap.transform;
        g.transform.localRotation = Quaternion.identity;
        // 30% weapon chance: values 0-2 out of 0-9.
        if (Random.Range(0, 10) < 3)
            CreateWeapon();
    }

    IEnumerator CreateBomb2()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject g = Instantiate(bomb, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g.transform.parent = MapManager.Instance.curMap.transform;
        g.transform.localRotation = Quaternion.identity;

        int rd = Random.Range(0, 2);
        int index = 0;
        // Picks a different lateral slot for the second bomb: curPath 0 gives -1 or 1, 1 gives 0
        // or -1, and -1 gives 0 or 1. Any other value keeps index at 0.
        if (PlayerControl.self.curPath == 0)
        {
            index = (rd == 0 ? -1 : 1);

        }
        else if (PlayerControl.self.curPath == 1)
        {
            index = (rd == 0 ? 0 : -1);
        }
        else if (PlayerControl.self.curPath == -1)
        {
            index = (rd == 0 ? 0 : 1);
        }
        GameObject g1 = Instantiate(bomb, self.position + index * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g1.transform.parent = MapManager.Instance.curMap.transform;
        g1.transform.localRotation = Quaternion.identity;
        if (Random.Range(0, 10) < 3)
            CreateWeapon();
    }

    IEnumerator CreateBomb3()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject g = Instantiate(bomb, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g.transform.parent = MapManager.Instance.curMap.transform;
        g.transform.localRotation = Quaternion.identity;

        int rd = Random.Range(0, 2);
        int index = 0;
        if (PlayerControl.self.curPath == 0)
        {
            index = (rd == 0 ? -1 : 1);

        }
        else if (PlayerControl.self.curPath == 1)
        {
            index = (rd == 0 ? 0 : -1);
        }
        else if (PlayerControl.self.curPath == -1)
        {
            index = (rd == 0 ? 0 : 1);
        }
        GameObject g1 = Instantiate(bomb, self.position + index * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g1.transform.parent = MapManager.Instance.curMap.transform;
        g1.transform.localRotation = Quaternion.identity;
        // 70% weapon chance (values 0-6 of 0-9), the only difference from CreateBomb2.
        if (Random.Range(0, 10) < 7)
            CreateWeapon();
    }

    /// <summary>
    /// 生成武器
    /// </summary>
    private void CreateWeapon()
    {
        // rd is -1, 0 or 1, giving one of three lateral slots placed 50 units ahead along the
        // boss's forward.
        int rd = Random.Range(0, 3) - 1;
        GameObject w = Instantiate(weapon, 
                                   self.position + rd * PlayerControl.self.MaxShift * Vector3.Normalize(target.right) + self.forward * 50, 
                                   Quaternion.identity) as GameObject;
        w.transform.parent = MapManager.Instance.curMap.transform;
        w.transform.localRotation = Quaternion.identity;
    }

    public void GetHurt()
    {
        // The sixth hit from the starting blood of 6 sets Die and plays the die sound. Earlier
        // hits only play the hurt sound.
        blood--;
        if (blood > 0)
        {
            BossManager.self.PlayBossHurt();
        }
        else
        {
            state = State.Die;
            BossManager.self.PlayBossDie();
        }
        
    }
}
