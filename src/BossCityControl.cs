/*
 * Runs the city boss as a state machine that Update steps only while the game is in Play.
 * FlyIntoScreen resets the entry data and starts the show animation. After 45% of that clip,
 * playBossAni measures the starting distance and switches to Attack. In Attack the boss rides
 * ahead of the player at a fixed height and launches timed bomb waves through coroutines, which
 * drop bombs and sometimes a weapon into the current map. GetHurt counts down blood and at zero
 * moves to Die, where Update calls BossManager.EndBoss once.
 */
using UnityEngine;
using System.Collections;

public class BossCityControl : MonoBehaviour, IBossController
{
    enum State {
        None,
        IntoScreen,
        Attack,
        Die,
        OutScreen
    }

    public Transform target;
    /// <summary>
    /// 当前的BOSS
    /// </summary>
	public GameObject boss;
    /// <summary>
    /// 地刺数组
    /// </summary>
	public GameObject[] bombs;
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
    /// Boss的车辆对象
    /// </summary>
	public GameObject car;
    Transform self;
    Animation bossAni;
    Animation carAni;
    /// <summary>
    /// Boss的血量
    /// </summary>
    public int blood = 6;
    private bool dying;

    void Awake()
    {
        self = transform;
        bossAni = boss.GetComponent<Animation>();
        carAni = car.GetComponent<Animation>();
    }

	void Start () {

	}
	
	void Update () 
    {
        if (Master.gameState == GameState.Play)
        {
            switch (state)
            {
                case State.IntoScreen:
                    // Vector3.zero means no destination is set yet. The first IntoScreen frame
                    // stores a point 200 units ahead and 120 to the right, and later frames ease
                    // toward it. FlyIntoScreen resets it to zero so each entry gets a fresh point,
                    // and its y stays the boss's height in Attack and Die.
                    if (intoScreenPos == Vector3.zero)
                    {
                        intoScreenPos = self.position + self.forward * 200 + self.right * 120;
                    }
                    else
                    {
                        // Moves 3% of the remaining gap each frame, so the approach slows near the
                        // point: a 100-unit gap becomes 97, then about 94.1.
                        self.position += (intoScreenPos - self.position) * 0.03f;
                    }
                    break;
                case State.Attack:
                    // Eases the gap from the value playBossAni measured toward targetDis (350).
                    // The boss sits that far along the player's forward, at the stored height plus
                    // 3, shifted against curOffX along the player's right.
                    distance = Mathf.Lerp(distance, targetDis, Time.deltaTime * 2);
                    self.position = new Vector3(target.position.x, intoScreenPos.y, target.position.z) -
                                                PlayerControl.self.curOffX * Vector3.Normalize(target.right) +
                                              target.forward * distance + Vector3.up * 3;
                    time += Time.deltaTime;
                    // A wave fires each time time passes attackGap. The gap starts at 2 seconds
                    // and drops 0.05 per wave to a floor of 1.2, reached on the 16th wave.
                    if (time > attackGap)
                    {
                        bombNum++;
                        attackGap -= 0.05f;
                        attackGap = Mathf.Max(1.2f, attackGap);
                        // The halfway test comes first, so it wins over the > 10 test. TotalBomb
                        // is 20 to 29, so TotalBomb / 2 is 10 to 14 in integer division. With 25
                        // the threshold is 12: single bombs for waves 1-10, CreateBomb2 for waves
                        // 11-12 and CreateBomb3 from wave 13 on. With 20 or 21 the middle branch
                        // never runs, and waves keep firing while the state stays Attack.
                        if (bombNum > TotalBomb / 2)
                        {
                            bossAni.Play("DoubleBomb");
                            bossAni.PlayQueued("FlyIdle");
                            // Coroutines are started by name string, so the compiler does not
                            // catch a renamed CreateBomb or playBossAni method.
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
                    self.position = new Vector3(target.position.x, intoScreenPos.y, target.position.z) - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.forward * distance + Vector3.up * 3;
                    // EndBoss runs once on entering Die; the position still follows every frame.
                    if (!dying)
                    {
                        dying = true;
                        BossManager.self.EndBoss();
                    }
                    break;
            }
        }
	}

    public void FlyIntoScreen()
    {
        intoScreenPos = Vector3.zero;
        intoScreenRot = Vector3.zero;
        // Sets up a new entry. target becomes the player, the bomb total is picked from 20 to 29
        // (the int Random.Range excludes 30), and the first wave waits 2 seconds. The car turns
        // and then idles.
        target = PlayerControl.self.transform;
        state = State.IntoScreen;
        targetDis = 350;
        attackGap = 2;
        TotalBomb = Random.Range(20, 30);
        carAni.Play("Turn");
        carAni.PlayQueued("Idle");
        StartCoroutine("playBossAni");
    }

    IEnumerator playBossAni()
    {
        bossAni.Play("CityBossShow");
        yield return new WaitForSeconds(bossAni["CityBossShow"].length * 0.45f);
        // Measures how far the boss is from the player along its own forward axis, so Attack's
        // Lerp starts from the entry position instead of jumping.
        distance = self.InverseTransformDirection( self.position - target.position).z;
        state = State.Attack;
        BossManager.self.PlayBossEnter();
    }

    IEnumerator CreateBomb1()
    {
        yield return new WaitForSeconds(0.5f);
        // Waits half a second, then drops one randomly chosen bomb at lateral offset curPath *
        // MaxShift along the player's right.
        GameObject go = bombs[Random.Range(0, bombs.Length)];
        GameObject g = Instantiate(go, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        // Parenting to the current map and resetting local rotation aligns the bomb with that map.
        g.transform.parent = MapManager.Instance.curMap.transform;
        g.transform.localRotation = Quaternion.identity;
        // Random.Range(0, 10) yields 0 to 9, so values 0-2 give a 30% weapon chance.
        if (Random.Range(0, 10) < 3)
            CreateWeapon();
    }

    IEnumerator CreateBomb2()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject go = bombs[Random.Range(0, bombs.Length)];
        GameObject g = Instantiate(go, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g.transform.parent = MapManager.Instance.curMap.transform;
        g.transform.localRotation = Quaternion.identity;

        // Chooses another lateral slot for the second bomb from rd. curPath 0 gives -1 or 1,
        // curPath 1 gives 0 or -1, and curPath -1 gives 0 or 1. Any other curPath leaves index at
        // 0, and both bombs use the same prefab.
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
        GameObject g1 = Instantiate(go, self.position + index * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g1.transform.parent = MapManager.Instance.curMap.transform;
        g1.transform.localRotation = Quaternion.identity;
        if (Random.Range(0, 10) < 3)
            CreateWeapon();
    }

    IEnumerator CreateBomb3()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject go = bombs[Random.Range(0, bombs.Length)];
        GameObject g = Instantiate(go, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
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
        GameObject g1 = Instantiate(go, self.position + index * PlayerControl.self.MaxShift * Vector3.Normalize(target.right), Quaternion.identity) as GameObject;
        g1.transform.parent = MapManager.Instance.curMap.transform;
        g1.transform.localRotation = Quaternion.identity;
        // Same two-bomb pattern as CreateBomb2, but the weapon chance rises to 70% (values 0-6 of
        // 0-9).
        if (Random.Range(0, 10) < 7)
            CreateWeapon();
    }

    /// <summary>
    /// 生成武器
    /// </summary>
    private void CreateWeapon()
    {
        // rd is -1, 0 or 1, so the weapon lands in one of three lateral slots of MaxShift, 50
        // units ahead along the boss's forward.
        int rd = Random.Range(0, 3) - 1;
        GameObject w = Instantiate(weapon,
                                   self.position + rd * PlayerControl.self.MaxShift * Vector3.Normalize(target.right) + self.forward * 50, 
                                   Quaternion.identity) as GameObject;
        w.transform.parent = MapManager.Instance.curMap.transform;
        w.transform.localRotation = Quaternion.identity;
    }

    Vector3 intoScreenPos = Vector3.zero;
    Vector3 intoScreenRot = Vector3.zero;

    public void GetHurt()
    {
        // blood starts at 6 unless the Inspector changes it, so the sixth hit enters Die.
        // PlayBossDie sounds here, and Update's Die branch later calls EndBoss.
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
