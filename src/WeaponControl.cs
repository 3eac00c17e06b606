/*
 * Sits on a child of a weapon object and acts when the player touches it. Outside BossShanFight it
 * destroys the parent on contact. In BossShanFight it pulls the parent toward the boss; a later
 * BossFly contact destroys the parent, sends GetHurt to the boss and spawns HitFire. The parent is
 * also destroyed once this child leaves the camera view by more than 20% above or below.
 */
using UnityEngine;

public class WeaponControl : MonoBehaviour {
    
    Transform target;
    public GameObject HitFire;
    bool isActive = false;

    private Camera mainCamera = null;
    private Transform self;
    private Vector3 vp;
    private float distance;

    void Awake(){
        self = transform;
    }

    void Update(){
        if (isActive && target != null) {
            distance = Mathf.Lerp (distance, 0f, Time.deltaTime * 5f);
            // Keeps the parent on the line to the boss at a distance that decays about 10% per
            // frame at 0.02 s; 100 becomes 90.
            self.parent.position = target.position - (target.position - self.parent.position).normalized * distance;
        }

        if (mainCamera == null)
            mainCamera = CameraFollow.self.cam;

        vp = mainCamera.WorldToViewportPoint(self.position);
        if (vp.y < -0.2f || vp.y > 1.2f) {
            Destroy (self.parent.gameObject);
        }
    }

    void OnTriggerEnter(Collider other) {
        if( other.CompareTag("Player")){
            isActive = true;
            if (Master.gameMode != GameMode.BossShanFight) {
                Destroy (self.parent.gameObject);
            } else {
                target = BossManager.self.boss.transform;
                distance = Vector3.Distance (self.parent.transform.position, target.position);
                MusicManager.PlayOneShotUI ("weaponFly");
            }
        }else if(isActive && other.CompareTag("BossFly")){
            Destroy (self.parent.gameObject);
            BossManager.self.boss.SendMessage ("GetHurt");
            Instantiate(HitFire, self.position, Quaternion.identity);
        }
    }
}
