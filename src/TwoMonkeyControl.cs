/*
 * An ItemControl obstacle that, while active during a run, moves backward along its forward axis
 * once the player is within distance. Its collider becomes a trigger while the player slides or is
 * invincible, and a Player entering it then reports a slide obstacle to the optional UI interface.
 */
using UnityEngine;

public class TwoMonkeyControl : ItemControl {
    Collider col;
    // Use this for initialization
    
    public override void Awake()
    {
        col = GetComponent<Collider>();
        self = transform;
    }
    // Update is called once per frame
    void Update () {
        if (Master.gameState == GameState.Run)
        {
            if (active)
            {
                float curDis = Vector3.Distance(self.position, PlayerControl.self.tr.position);
                if (curDis < distance)
                {
                    self.Translate(-self.forward * Time.deltaTime * speed, Space.World);
                }
            }
        }
        if (PlayerControl.self.isSlide || PlayerControl.self.invincible)
            col.isTrigger = true;
        else
        {
            col.isTrigger = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (PriviVelManager.getInstance().mInf != null)
                PriviVelManager.getInstance().mInf.AddSlideObstacle();
        }
    }
}
