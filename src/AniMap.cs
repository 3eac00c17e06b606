/*
 * Holds an animated object posed at its first Idle frame until, during a run, the player comes
 * within distance.
 */
using UnityEngine;

public class AniMap : MonoBehaviour {
    public float distance = 300f;
    private Animation ani;
	public float speedf = 1f;
    void OnEnable() {
		if (ani == null) {
			ani = GetComponent<Animation>();
		}
        ani["Idle"].speed = speedf;
		ani ["Idle"].time = 0;
        ani.Play("Idle");
		// Sample applies the time-0 pose before Stop, so the object shows that pose while stopped.
		ani.Sample ();
		ani.Stop ();
    }
        // Update is called once per frame
    void Update()
    {
		if (Master.gameState == GameState.Run) {
			float curDis = Vector3.Distance (transform.position, PlayerControl.self.transform.position);
			if (curDis < distance) {
				ani.Play ("Idle");
			}
		}
    }
}
