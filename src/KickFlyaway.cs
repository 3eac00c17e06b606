/*
 * Moves the object by hand each frame along a falling arc. Start picks a launch velocity from the
 * player's facing, slanted randomly to the left or the right. It also turns off the collider and
 * schedules the object's destruction. Update then adds gravity and spins the object.
 */
using UnityEngine;

/// <summary>Sends a kicked object flying off ahead of the runner, spinning, and removes it after a while.</summary>
public class KickFlyaway : MonoBehaviour
{
    public float flySpeed = 40f;
    public float upSpeed = 25f;
    public float gravity = 40f;
    public float lifeTime = 2f;
    private Vector3 velocity;

    void Start()
    {
        Transform player = PlayerControl.self != null ? PlayerControl.self.tr : transform;
        float side = Random.Range(0, 2) == 0 ? -1f : 1f;
        // Forward and right are perpendicular unit vectors, so with the defaults the blend is
        // normalized to speed 40, at about 27 degrees to one side, plus 25 straight up.
        velocity = (player.forward + player.right * side * 0.5f).normalized * flySpeed + Vector3.up * upSpeed;
        Collider col = GetComponent<Collider>();
        if (col != null) col.enabled = false;
        Destroy(gameObject, lifeTime);
    }

    void Update()
    {
        velocity += Vector3.down * gravity * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
        transform.Rotate(Vector3.right, 720 * Time.deltaTime);
    }
}
