/*
 * Keeps this object at local (0, curY, 15), easing curY toward the shared static height at rate
 * damp.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {
	public static float height = 11f;
	public float damp = 5f;
	public Transform player;
	float heightMulti = 1f;
	void Start () {
		
	}

	float curY;
	void Update () {
		curY = Mathf.Lerp (curY, height * heightMulti, Time.deltaTime * damp);

		transform.localPosition = new Vector3 (0f, curY, 15f);
    }
}
