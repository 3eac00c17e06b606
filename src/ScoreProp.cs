/*
 * A score pickup that copies the player's heading, drifts toward the player while a magnet is
 * active, and on contact applies an effect chosen by its type before disabling itself. OnDisable
 * destroys the object, so any deactivation ends it, including the one after pickup.
 */
using UnityEngine;

public class ScoreProp : MonoBehaviour {
    public ScorePropType type;
    public int getScore = 500;

    Transform tr;
    Transform targetTrans;
    Vector3 target;
    Vector3 playerAngle = Vector3.zero;
    float curTime = 0f;

    public void Awake()
    {
        tr = transform;
    }

    void Start()
    {
    }

    public void OnEnable()
    {
        targetTrans = PlayerControl.self.transform;
    }

    void Update()
    {
        curTime += Time.deltaTime;
        // Rotation is copied from the player only about once a second, when the counter passes 1.
        if (curTime > 1f)
        {
            curTime = 0f;
            AdjustRotate();
        }

        if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsMagnet())
        {
            // The magnet pull only reaches pickups within 100 units of the player.
            if (Vector3.Distance(tr.position, targetTrans.position) < 100f)
                MoveToPlayer();
        }
    }

    void MoveToPlayer()
    {
        // The target sits 10 units ahead of and 5 above the player. Each frame the pickup covers
        // deltaTime * 15 * speedMulti of the remaining gap; for example, 0.02 * 15 * 1 = 0.3,
        // which is 30%.
        target = targetTrans.position + targetTrans.forward * 10f + targetTrans.up * 5f;
        tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15f * PlayerControl.self.speedMulti());
    }

    void AdjustRotate()
    {
        playerAngle = PlayerControl.self.transform.eulerAngles;
        transform.eulerAngles = new Vector3(playerAngle.x, playerAngle.y, playerAngle.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The older fruit types and the lollipop add getScore directly. The New types play a
            // path tween instead and may grant something else.
            if (type == ScorePropType.Pineapple || type == ScorePropType.Banana || type == ScorePropType.Lollipop)
            {
                if (MusicManager.self) MusicManager.self.playGotJewel();
                PlayerControl.self.createAwardSpard();
                PlayerControl.self.AddScore(getScore);
                if (PriviVelManager.getInstance().mInf != null)
                {
                    PriviVelManager.getInstance().mInf.GetHighScoreItem((int)type);
                }
                gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
            else if (type == ScorePropType.PineappleNew || type == ScorePropType.StrawBerryNew || type == ScorePropType.OrangeNew)
            {
                if (MusicManager.self) MusicManager.self.playGotJewel();
                PlayerControl.self.createAwardSpard();
                if (PriviVelManager.getInstance().mInf != null)
                {
                    PriviVelManager.getInstance().mInf.playPathTween(transform);
                }

                if (type == ScorePropType.StrawBerryNew)
                {
                    // A strawberry restores a life only while current life is below the current
                    // level; otherwise it gives getScore.
                    if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.GetCurLife() < PriviVelManager.getInstance().mInf.GetCurLevel())
                    {
                        PriviVelManager.getInstance().mInf.AddCurRoleLife();
                    }
                    else
                    {
                        PlayerControl.self.AddScore(getScore);
                    }
                }
                else if (type == ScorePropType.OrangeNew)
                {
                    // An orange starts acceleration with arguments 3 and 2. A PineappleNew gets
                    // only the tween and effects.
                    PlayerControl.self.StartAcc(3f, 2f);
                }

                gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
        }
    }

    public void OnDisable()
    {
        Destroy(gameObject);
    }
}
