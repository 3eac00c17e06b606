/*
 * Shoes pickup that keeps turning to match the player's rotation and drifts toward the player
 * while a magnet is active. When the player touches it, it tells the player to switch its shoes
 * display, plays a sound and destroys itself.
 */
using UnityEngine;

public class ShoesItemTrigger : MonoBehaviour {

    Transform tr;
    Transform targetTrans;
    Vector3 target;

    void Awake()
    {
        tr = transform;
    }

    bool isEnable = false;
    Vector3 playerAngle = Vector3.zero;
    void OnEnable()
    {
        showItem();
        // The player's transform is cached on enable so Update and MoveToPlayer can read its
        // position without looking it up every frame.
        targetTrans = PlayerControl.self.tr;
    }

    void showItem()
    {
        GetComponent<Collider>().enabled = true;
        gameObject.SetActive(true);
        isEnable = true;
        adjustRotate();
    }
    void adjustRotate()
    {
        playerAngle = PlayerControl.self.tr.eulerAngles;
        tr.eulerAngles = new Vector3(playerAngle.x , playerAngle.y, playerAngle.z);
    }
    void hideItem()
    {
        GetComponent<Collider>().enabled = false;
        gameObject.SetActive(false);
        isEnable = false;
        Destroy(gameObject);
    }

    void onGotShoes()
    {
        PlayerControl.self.SetShoesShowToHide();
        if (MusicManager.self) MusicManager.self.playGotJewel();
    }

    float curTime = 0;

    void Update()
    {
        if (!isEnable)
            return;

        if ((null != PriviVelManager.getInstance().mInf) && PriviVelManager.getInstance().mInf.IsMagnet())
        {
            if (Vector3.Distance(tr.position, targetTrans.position) < 100)
            {
                MoveToPlayer();
            }
        }

        curTime += Time.deltaTime;
        // The rotation is resynced about once a second rather than every frame; curTime resets to
        // zero, so any time past the second is dropped.
        if (curTime >= 1.0f)
        {
            curTime = 0;
            adjustRotate();
        }
    }

    void MoveToPlayer()
    {
        // Aims 10 units ahead of and 5 above the player. The Lerp factor scales with frame time
        // and the player's speed multiplier, so at 60 fps with multiplier 1 it closes 0.25 of the
        // gap each frame.
        target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
        tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
    }

    void OnTriggerEnter(Collider col)
    {
        if (!isEnable)
            return;
        if (col.gameObject.CompareTag("Player"))
        { 
            onGotShoes();
            hideItem();
        }
    }
}
