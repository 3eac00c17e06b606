/*
 * Awake records the local pose so that Reset can restore it and stop the roll. While the game is
 * running, Update starts the roll once the object is less than activeDistance ahead of the runner
 * along the runner's forward. From then on it moves back along that forward at rollSpeed and spins
 * about its local x axis at rollAngle degrees per second.
 */
using UnityEngine;

/// <summary>A log that rolls down the road towards the runner once it comes near; Reset puts it back.</summary>
public class GunMuControll : MonoBehaviour
{
    public float activeDistance = 60f;
    public float rollSpeed = 10f;
    public float rollAngle = 360f;
    private Vector3 startLocalPos;
    private Quaternion startLocalRot;
    private bool rolling;
    private bool started;

    void Awake()
    {
        startLocalPos = transform.localPosition;
        startLocalRot = transform.localRotation;
        started = true;
    }

    public void Reset()
    {
        // started stays false until Awake has stored a pose, so an earlier Reset does nothing.
        if (!started) return;
        rolling = false;
        transform.localPosition = startLocalPos;
        transform.localRotation = startLocalRot;
    }

    void Update()
    {
        if (PlayerControl.self == null || Master.gameState != GameState.Running) return;
        // Once set, rolling stays on until Reset, even after the runner has passed the object.
        if (!rolling && Vector3.Dot(PlayerControl.self.tr.forward, transform.position - PlayerControl.self.tr.position) < activeDistance) rolling = true;
        if (!rolling) return;
        transform.position -= PlayerControl.self.tr.forward * rollSpeed * Time.deltaTime;
        transform.Rotate(Vector3.right, -rollAngle * Time.deltaTime, Space.Self);
    }
}
