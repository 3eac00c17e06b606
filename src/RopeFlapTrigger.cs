/*
 * Widens the camera's far clip and pushes the fog out around a rope-swing stretch that runs from
 * start to target. Entering the trigger saves the camera and fog values and sets the far plane to
 * maxCameraFar. As the player nears start, the fog eases outward. Crossing start calls
 * ropeFlap.OnEnter with a height band, and from then on the far plane and fog shrink back as the
 * player nears target. Passing target, or disabling mid-run, restores the saved values.
 */
using UnityEngine;

public class RopeFlapTrigger : MonoBehaviour {

	public Transform start;
	public Transform target;
	public float minHeight = -10f;
	public float maxHeight = 10f;
	public float maxCameraFar = 2000f;
	public bool isRestoreCamera = true;
	private bool isRunning;
	private float maxDistance;
	private float startCameraFar;
	private bool isStart;
	private float startFogStart, startFogEnd;//雾投射距离
	private float triggerDisToStart;

	/// <summary>
	/// Draws the height band in the up–forward plane of start, as long as target's forward distance
	/// from start.
	/// </summary>
	public void OnDrawGizmos(){
		if (start != null && target != null) {
			Gizmos.color = Color.red;
			Vector3 topLineStart = start.position + start.up * maxHeight;
			Vector3 bottomLineStart = start.position + start.up * minHeight;
			float dis = Vector3.Dot(start.forward, target.position - start.position);
			Gizmos.DrawLine(topLineStart, topLineStart + start.forward * dis);
			Gizmos.DrawLine(bottomLineStart, bottomLineStart + start.forward * dis);
			Gizmos.DrawLine(topLineStart, bottomLineStart);
			Gizmos.DrawLine(topLineStart + start.forward * dis, bottomLineStart + start.forward * dis);
		}
	}

	void OnEnable(){
		isRunning = false;
		isStart = false;
	}

	void OnDisable(){
		if(isRunning){
			isRunning = false;
			if(RenderSettings.fog){
				RenderSettings.fogStartDistance = startFogStart;
				RenderSettings.fogEndDistance = startFogEnd;
			}
			CameraFollow.self.cam.farClipPlane = startCameraFar;
		}
	}

	void OnTriggerEnter(Collider collider){
		if(!isRunning && collider.CompareTag("Player")){
			isRunning = true;
			startCameraFar = CameraFollow.self.cam.farClipPlane;
			CameraFollow.self.cam.farClipPlane = maxCameraFar;
			if(RenderSettings.fog){
				startFogStart = RenderSettings.fogStartDistance;
				startFogEnd = RenderSettings.fogEndDistance;
			}
			// Forward distance from the player to start at the moment of entry; the approach phase
			// measures progress against it.
			triggerDisToStart = Vector3.Dot(PlayerControl.self.tr.forward, start.position - PlayerControl.self.tr.position);
		}
	}

	void Update(){
		if(isRunning){//在此变焦范围内
			if(!isStart){
				if(Vector3.Dot(PlayerControl.self.tr.forward, start.position - PlayerControl.self.tr.position) < 0){//满足开始条件
					isStart = true;
					// The height band is this object's y plus minHeight and plus maxHeight.
					PlayerControl.self.ropeFlap.OnEnter(start.position, transform.position.y + minHeight, transform.position.y + maxHeight);
					maxDistance = Vector3.Dot(PlayerControl.self.tr.forward, target.position - PlayerControl.self.tr.position);
					if(RenderSettings.fog){
						RenderSettings.fogStartDistance = startFogStart + maxCameraFar - startCameraFar;
						RenderSettings.fogEndDistance = startFogEnd + maxCameraFar - startCameraFar;
					}
				}else{//未满足开始前 随着角色前进变焦
					// rate runs from 1 at entry down to 0 at start. With far planes of 500 and
					// 2000, a rate of 0.25 pushes both fog distances out by 1125.
					float rate = Vector3.Dot(PlayerControl.self.tr.forward, start.position - PlayerControl.self.tr.position) / triggerDisToStart;
					rate = Mathf.Clamp(rate, 0f, 1f);
					if(RenderSettings.fog){
						RenderSettings.fogStartDistance = startFogStart + (maxCameraFar - startCameraFar) * (1f - rate);
						RenderSettings.fogEndDistance = startFogEnd + (maxCameraFar - startCameraFar) * (1f - rate);
					}
				}
			}else{//满足开始条件
				float dis = Vector3.Dot(PlayerControl.self.tr.forward, target.position - PlayerControl.self.tr.position);
				if(dis < 0){//满足结束条件
					isRunning = false;
					if(isRestoreCamera){
						CameraFollow.self.RestoreCameraParam(null);
					}
					PlayerControl.self.ropeFlap.OnExit();
					CameraFollow.self.cam.farClipPlane = startCameraFar;
					if(RenderSettings.fog){
						RenderSettings.fogStartDistance = startFogStart;
						RenderSettings.fogEndDistance = startFogEnd;
					}
				}else{
					// When dis equals maxDistance, the far plane is maxCameraFar, and it falls to
					// the saved value as dis reaches 0. The fog shifts by the same offset.
					CameraFollow.self.cam.farClipPlane = Mathf.Lerp(maxCameraFar, startCameraFar, 1 - dis / maxDistance);
					if(RenderSettings.fog){
						RenderSettings.fogStartDistance = startFogStart + CameraFollow.self.cam.farClipPlane - startCameraFar;
						RenderSettings.fogEndDistance = startFogEnd + CameraFollow.self.cam.farClipPlane - startCameraFar;
					}
				}
			}
		}
	}

}
