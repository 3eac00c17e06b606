/*
 * Drives a bomb dropped in a boss fight. While the game is in Play it is pushed down by physics
 * and slid forward each frame until it hits something. Then it turns kinematic and slides back
 * along its forward axis. It removes itself once it leaves the camera's vertical view or is
 * disabled.
 */
using UnityEngine;

public class BossBombControl : MonoBehaviour 
{

	void Awake()
	{
		self = transform;
		m_rigidbody = GetComponent<Rigidbody>();
	}
	
	void Start () 
	{
        ani.Stop();
	}
	
	void Update () 
	{
        if (Master.gameState == GameState.Pause)
            ani.Stop();
        else
        {
            if (!ani.IsPlaying("Show"))
                ani.Play("Move");
        }

         
        if (mainCamera == null)
            mainCamera = CameraFollow.self.cam;

        vp = mainCamera.WorldToViewportPoint(self.position);
        if (vp.y < 0 || vp.y > 1)
            Destroy(gameObject);

        if (Master.gameState == GameState.Die)
            ani.Stop();

        if (Master.gameState == GameState.Play)
        {
            if (!move)
                m_rigidbody.AddForce(-transform.up * 400);

            if (move)
                self.Translate(-self.forward, Space.World);
            else
                self.Translate(self.forward * 2, Space.World);
        }
	}

    void OnDisable()
    {
        Destroy(gameObject);
    }
    public Animation ani;
    Camera mainCamera;
    bool move = false;
    Transform self;
    Rigidbody m_rigidbody;
    Vector3 vp;

    /// <summary>
    /// Contact with objects tagged Player_Weapon is ignored. Any other contact freezes physics and
    /// switches Update to the slower backward slide.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player_Weapon"))
            return;
        m_rigidbody.isKinematic = true;
        move = true;
    }

    void OnTriggerEnter()
    {
    }


}
