/*
 * A launch pad that, on player contact, snaps the player to its position and starts a high jump
 * with upSpeed and gravity. Further contacts are ignored for one second.
 */
using UnityEngine;
using System.Collections;

public class StartMonkeyJump : MonoBehaviour {
    public float gravity = 40f;
    public float upSpeed = 40f;
    bool isUsed = false;

	void OnEnable () 
    {
        PlayerControl.self.isStartMonkeyJump = false;
        isUsed = false;
    }

    IEnumerator doOverTime()
    {
        isUsed = true;
        yield return new WaitForSeconds(1f);
        isUsed = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (isUsed) return;
            // Restarting the lockout coroutine keeps isUsed true for a full second from this
            // contact.
            StopAllCoroutines();
            StartCoroutine("doOverTime");

            PlayerControl.self.LockShiftPath(0);

            PlayerControl.self.transform.position = transform.position;

            PlayerControl.self.StartHighJump(upSpeed, gravity);
            // isHighJump is cleared right after StartHighJump, and isStartMonkeyJump is set;
            // OnEnable clears that flag again.
            PlayerControl.self.isHighJump = false;
            PlayerControl.self.isStartMonkeyJump = true;

            if (MusicManager.instance) MusicManager.instance.PlayMushroomMusic();
        }
    }
}
