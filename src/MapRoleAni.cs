/*
 * Each Play method activates the role and one ground object, hides the other ground, then plays
 * that ground's default clip and a named role clip.
 */
using UnityEngine;

public class MapRoleAni : MonoBehaviour {

    public GameObject rlGroundOpen;
    public GameObject rlGroundClose;
    public GameObject rlRole;

    /// <summary>
    /// Shows the open ground without playing any clip or changing the role.
    /// </summary>
    public void Reset()
    {
        rlGroundClose.SetActive(false);
        rlGroundOpen.SetActive(true);
    }

    public void PlayGroundOpen()
    {
        rlRole.SetActive(true);
        rlGroundOpen.SetActive(true);
        rlGroundClose.SetActive(false);
        rlGroundOpen.GetComponent<Animation>().Play();
        rlRole.GetComponent<Animation>().Play("map_down");
    }

    public void PlayGroundClose()
    {
        rlRole.SetActive(true);
        rlGroundOpen.SetActive(false);
        rlGroundClose.SetActive(true);
        rlGroundClose.GetComponent<Animation>().Play();
        rlRole.GetComponent<Animation>().Play("map_jump");
    }
}
