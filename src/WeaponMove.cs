/*
 * Each frame, pushes its rigidbody down its own up axis and steps it 2 units forward, until it
 * first collides with anything not tagged Dead_bomb. It destroys itself when the game finishes or
 * it is disabled.
 */
using UnityEngine;

public class WeaponMove : MonoBehaviour {

	Rigidbody m_rigidbody;
    private Transform self;

	void Awake(){
        self = transform;
        m_rigidbody = GetComponent<Rigidbody>();
    }

	void Start () {
    }

    bool move = true;
	void Update () {
        if (Master.gameState == GameState.Finish)
            Destroy(gameObject);

        if (move) {
            m_rigidbody.AddForce (-self.up * 300f);

            self.Translate (self.forward * 2f, Space.World);
        }
	}

    void OnDisable()
    {
        Destroy(this.gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Dead_bomb"))
            return;
        move = false;
    }
}
