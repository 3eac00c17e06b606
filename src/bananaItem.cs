/*
 * Banana pickup worth 1000 points. It turns to match the player's rotation about once a second
 * and, while a magnet is active and the player is within 100 units, drifts toward a spot ahead of
 * and above the player. When the player touches it, it plays the coin sound, triggers the award
 * effect, adds the score and deactivates.
 */
using UnityEngine;

//道具香蕉
public class bananaItem : MonoBehaviour {

    int bananaValue = 1000;
    Vector3 playerAngle = Vector3.zero;

    Transform tr;
    Transform targetTrans;
    Vector3 target;
    float curTime = 0;

    public void Awake()
    {
        tr = transform;
    }
    void Start()
    {
    
    }

    public void OnEnable()
    {
        // The player's transform is cached each time the object is enabled, for Update's distance
        // check and MoveToPlayer.
        targetTrans = PlayerControl.self.transform;
    }


    void Update()
    {
        curTime += Time.deltaTime;
        if (curTime > 1.0f)
        {
            curTime = 0;
            AdjustRotate();
        }

        if((null != PriviVelManager.getInstance().mInf)&& PriviVelManager.getInstance().mInf.IsMagnet())
        {
            if (Vector3.Distance(tr.position, targetTrans.position) < 100) 
            MoveToPlayer();
        }
    }

    void MoveToPlayer()
    {
        target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
        tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
    }

    void AdjustRotate()
    {
        playerAngle = PlayerControl.self.transform.eulerAngles;

        transform.eulerAngles = new Vector3(playerAngle.x, playerAngle.y, playerAngle.z);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (MusicManager.self) MusicManager.self.PlayCoin();

            //第一次从无到有则播动画触发图片~
            PlayerControl.self.createAwardSpard();

            //得分
            PlayerControl.self.AddScore(bananaValue);

            // SetActive(false) calls OnDisable, which destroys the object right away, ahead of the
            // one-second Destroy.
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void OnDisable()
    {
        Destroy(gameObject);
    }
}
