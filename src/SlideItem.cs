/*
 * A slide-under bar whose collider is solid unless the player is in 旧版道路引导线模式, sliding, or
 * invincible. Touching it as a trigger either counts a cleared slide obstacle or kills the player,
 * and SetDead lets a helmet take the hit.
 */
using UnityEngine;

public class SlideItem : MonoBehaviour {
    public bool isSpline = false;

    Collider col;

    void Awake()
    {
        col = GetComponent<Collider>();
    }

    void Update()
    {
        // Because this is rechecked every frame, a player who is not sliding or invincible meets a
        // solid collider, and OnTriggerEnter does not fire.
        if (PlayerControl.self.characterState == CharacterState.旧版道路引导线模式 || PlayerControl.self.isSlide || PlayerControl.self.invincible)
            col.isTrigger = true;
        else
            col.isTrigger = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // A spline bar counts as cleared only while sliding, and SetDead runs otherwise unless the
            // player is invincible. A plain bar always counts as cleared.
            if (isSpline)
            {
                if (PlayerControl.self.isSlide)
                {
                    if (PriviVelManager.getInstance().mInf != null)
                    {
                        PriviVelManager.getInstance().mInf.AddSlideObstacle();
                    }
                }
                else if (!PlayerControl.self.invincible)
                    SetDead();
            }
            else
            {
                if (PriviVelManager.getInstance().mInf != null)
                {
                    PriviVelManager.getInstance().mInf.AddSlideObstacle();
                }
            }
        }
    }

    void SetDead()
    {
        // A normal or fairy helmet is used up instead of a death. The bar itself is hidden when
        // its parent has a MapNode; otherwise the parent object is hidden.
        if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsHelmet() || PriviVelManager.getInstance().mInf.IsFairyHelmet()))
        {
            PriviVelManager.getInstance().mInf.DestroyHelmet();
            PlayerControl.self.CreateCollisionSmoke();
            if (gameObject.transform.parent.GetComponent<MapNode>() != null)
            {
                gameObject.SetActive(false);
            }
            else
                gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // default(DeadMode) passes the enum's zero value.
            PlayerControl.self.SetDead(default(DeadMode));
        }
    }
}
