/*
 * Turns this object to face the camera every frame, using Vector3.back as the up direction.
 */
using UnityEngine;

public class SlinkPlane : MonoBehaviour {
    float tAlpha = 0.2f;

    Transform self;
    Transform camTrans;

    float alpha;    // 计算值
    float time;     // 定时计时器


    void Awake()
    {
        self = transform;
        camTrans = CameraFollow.self.cam.transform;
    }
	void Update () {
        self.LookAt(camTrans, Vector3.back);
	}
}
