/*
 * Runs a boss that FlyIntoScreen sets moving: it eases out ahead of the player's transform, drops
 * bombs at a shrinking interval, then removes itself and calls BossManager.EndBoss. Update is a
 * state machine that does nothing unless Master.gameState is Gaming, and nothing while the state
 * is still None, so FlyIntoScreen must supply the target, gap and bomb count first. One timer,
 * time, measures both the fly-in second and each gap and is zeroed at every transition.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BossShanControl : MonoBehaviour {
    public Transform target;
    public GameObject boss;
    public GameObject bomb;

    State state = State.None;

    float distance;
    float targetDis;
    float time = 0;

    int bombNum = 0;
    int TotalBomb = 0;
    /// <summary>
    /// Starts at 2 and loses 0.05 per bomb, with a floor of 1.2, which it reaches after 16 bombs (2
    /// − 16 × 0.05).
    /// </summary>
    float attackGap;
    int blood = 6;
    private Transform self;
    private Animation bossAni;

    void Awake(){
        self = transform;
        // The boss object needs an Animation with LeftBomb and RightBomb clips for Attack to play.
        bossAni = boss.GetComponent<Animation> ();
    }

    void Update(){
        if (Master.gameState != GameState.Gaming)
            return;

        switch (state) {
        case State.FlyInto:
            time += Time.deltaTime;
            if (time > 1f) {
                time = 0;
                state = State.Attack;
                BossManager.self.PlayBossEnter ();
            }
            // Distance starts at 0 and closes part of the gap to 650 each frame. Attack never
            // lerps it, so the value reached in this one second is held afterwards: about 565 at
            // 60 fps, since (1 − 2/60)^60 ≈ 0.13 of the gap remains.
            distance = Mathf.Lerp (distance, targetDis, Time.deltaTime * 2f);

            // Keeps the boss ahead of the target and 10 units above it, with
            // PlayerControl.self.curOffX subtracted along the target's right axis.
            self.position = target.position - PlayerControl.self.curOffX * Vector3.Normalize (target.right) + target.forward * distance + target.up * 10f;

            break;
        case State.Attack:
            self.position = target.position - PlayerControl.self.curOffX * Vector3.Normalize (target.right) + target.forward * distance + target.up * 10f;
            time += Time.deltaTime;
            if(time > attackGap){
                // This is only checked once a gap has elapsed, so Die comes one full gap after the
                // last bomb.
                if (bombNum >= TotalBomb) {
                    state = State.Die;
                    break;
                }
                bombNum++;
                attackGap -= 0.05f;
                attackGap = Mathf.Max(1.2f, attackGap);
                if (UnityEngine.Random.Range (0, 2) == 0)
                    bossAni.Play ("LeftBomb");
                else
                    bossAni.Play ("RightBomb");
                //minibomb
                StartCoroutine ("CreateBomb1");
                time = 0;
            }
            break;
        case State.OutScreen:
            Master.gameMode = GameMode.Normal;
            Destroy (gameObject, 2f);
            break;
        case State.Die:
            // Lifts the boss to 70 units before removal; Destroy waits until the end of the frame,
            // so EndBoss still runs.
            self.position = target.position - PlayerControl.self.curOffX * Vector3.Normalize (target.right) + target.forward * distance + target.up * 70f;
            Destroy (gameObject);
            BossManager.self.EndBoss ();
            break;
        }
    }

    public void FlyIntoScreen(){
        target = PlayerControl.self.tr;
        state = State.FlyInto;
        targetDis = 650f;
        attackGap = 2f;
        // Integer Random.Range excludes 30, so 20 to 29 bombs; the same rule makes the
        // LeftBomb/RightBomb pick 50/50.
        TotalBomb = UnityEngine.Random.Range (20, 30);
    }

    IEnumerator CreateBomb1(){
        yield return new WaitForSeconds (0.5f);
        // Half a second later, places a bomb at the boss offset by curPath × MaxShift along the
        // target's right, then parents it to the current map so it moves with that map.
        GameObject temp = (GameObject)Instantiate (bomb, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize (target.right), Quaternion.identity);
        temp.transform.parent = MapManager.Instance.curMap.transform;
        temp.transform.localRotation = Quaternion.identity;
    }

    IEnumerator CreateBomb2(){
        yield return new WaitForSeconds (0.5f);
        GameObject temp = (GameObject)Instantiate (bomb, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize (target.right), Quaternion.identity);
        temp.transform.parent = MapManager.Instance.curMap.transform;
        temp.transform.localRotation = Quaternion.identity;
        int offsetPos = 0;
        int fire = UnityEngine.Random.Range (0, 2);
        // The second bomb goes to another path: path 0 gives −1 or 1, path 1 gives 0 or −1, and
        // path −1 gives 0 or 1; any other path leaves the offset at 0.
        if (PlayerControl.self.curPath == 0) {
            offsetPos = (fire == 0 ? -1 : 1);
        } else if (PlayerControl.self.curPath == 1) {
            offsetPos = (fire == 0 ? 0 : -1);
        } else if (PlayerControl.self.curPath == -1) {
            offsetPos = (fire == 0 ? 0 : 1);
        }
        GameObject temp2 = (GameObject)Instantiate (bomb, self.position + offsetPos * PlayerControl.self.MaxShift* Vector3.Normalize (target.right), Quaternion.identity);
        temp2.transform.parent = MapManager.Instance.curMap.transform;
        temp2.transform.localRotation = Quaternion.identity;
    }

    IEnumerator CreateBomb3(){
        yield return new WaitForSeconds (0.5f);
        GameObject temp = (GameObject)Instantiate (bomb, self.position + PlayerControl.self.curPath * PlayerControl.self.MaxShift * Vector3.Normalize (target.right), Quaternion.identity);
        temp.transform.parent = MapManager.Instance.curMap.transform;
        temp.transform.localRotation = Quaternion.identity;
        int offsetPos = 0;
        int fire = UnityEngine.Random.Range (0, 2);
        if (PlayerControl.self.curPath == 0) {
            offsetPos = (fire == 0 ? -1 : 1);
        } else if (PlayerControl.self.curPath == 1) {
            offsetPos = (fire == 0 ? 0 : -1);
        } else if (PlayerControl.self.curPath == -1) {
            offsetPos = (fire == 0 ? 0 : 1);
        }
        GameObject temp2 = (GameObject)Instantiate (bomb, self.position + offsetPos * PlayerControl.self.MaxShift* Vector3.Normalize (target.right), Quaternion.identity);
        temp2.transform.parent = MapManager.Instance.curMap.transform;
        temp2.transform.localRotation = Quaternion.identity;
    }

    private enum State
    {
        None,
        FlyInto,
        Attack,
        Die,
        OutScreen
    }
}
