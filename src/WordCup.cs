/*
 * A spinning pickup that, on Player contact, calls createAwardSpard, plays the coin sound,
 * triggers the score animation, adds score and destroys itself.
 */
using UnityEngine;

public class WordCup : MonoBehaviour {
    public int score=1000;
    public bool isRoll = true;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerControl.self.createAwardSpard();
            if (MusicManager.self)
                MusicManager.self.PlayCoin();

            if (PriviVelManager.getInstance().mInf != null)
            {
                PriviVelManager.getInstance().mInf.PlayScoreAni();
            }
            PlayerControl.self.AddScore(score);
            Destroy(gameObject);
        }
    }
   
    void Update () {
        // Rotates 3 degrees per frame, so the spin speed depends on frame rate.
        if(isRoll)
        transform.Rotate(Vector3.forward * 3);
    }
}
