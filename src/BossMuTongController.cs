using UnityEngine;

public class BossMuTongController : MonoBehaviour
{
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        if (Master.gameState != GameState.Gaming)
            return;

        transform.position -= Vector3.forward;
    }
}
