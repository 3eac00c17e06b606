/*
 * Carries the player along a Hermite spline through child node transforms once the player touches
 * it, then hands the player over to track trackId. OnEnable builds the interpolator from
 * mTransforms, and OnTriggerEnter starts the ride. Update places the player on the curve each
 * frame until spline time reaches Duration, adding jump lift while PlayerControl reports a jump.
 * Serialize and Deserialize store node positions and rotations relative to this object, and
 * OnDrawGizmos previews the same curve.
 */
using UnityEngine;

public class RoadSplineTrigger : MonoBehaviour
{

		//运行
		float Duration = 10;
		public float speed = 1;
		//预览
		SplineObstacleInterpolator mSplineInterp = null;
		public Transform[] mTransforms = null;
		public int trackId = 0;
		void OnDrawGizmos ()
		{
				
				if (mTransforms == null || mTransforms.Length < 2)
						return;
		
				for (int i = 0; i < mTransforms.Length; ++i) {
						if (mTransforms [i] == null) {
								return;		
						}
				}

				SplineObstacleInterpolator spline = GetComponent (typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
				
				SetupSplineInterpolator (spline, mTransforms);
				spline.StartInterpolation (false, ObstacleWrapMode.ONCE);
				
				Vector3 startPos = mTransforms [0].position;
				// Samples every 0.01 of spline time, from 0.01 up to Duration, and joins the
				// samples with green lines starting at the first node.
				for (float f = 0.0f; f < Duration;) {
						f += 0.01f;
						Vector3 pos = spline.GetHermiteAtTime (f);
						Gizmos.color = Color.green;
						Gizmos.DrawLine (startPos, pos);
						startPos = pos;
				}
		}

		float updateTime = 0;
		void OnEnable ()
		{
				if (mSplineInterp == null) {
						mSplineInterp = GetComponent (typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
				}
				if (mSplineInterp != null) {
						SetupSplineInterpolator (mSplineInterp, mTransforms);
						mSplineInterp.StartInterpolation (true, ObstacleWrapMode.ONCE);
				}
				updateTime = 0;
				m_enabled = false;
		}

		void SetupSplineInterpolator (SplineObstacleInterpolator interp, Transform[] trans)
		{
				interp.Reset ();
		
				// Spacing between node times. Five nodes give 2.5, so they sit at 0, 2.5, 5, 7.5
				// and 10.
				float timeInc = Duration / (float)(trans.Length - 1);
				Quaternion lookRot = Quaternion.identity;
				for (int i = 0; i < trans.Length; ++i) {
						// Each node faces the next one; the last node keeps the rotation of the
						// node before it.
						if (i != trans.Length - 1)
								lookRot = Quaternion.LookRotation (trans [i + 1].position - trans [i].position, trans [i].up);
				
						interp.AddPoint (trans [i].position, lookRot, timeInc * i, new Vector2 (0, 1));
				}
		}

		public void Deserialize (RoadSplineData data, Transform parent)
		{
				transform.parent = parent;
				transform.localPosition = data.localPosition;
				transform.localRotation = data.localRotation;
				transform.localScale = data.localScale;
		
				// Nodes from an earlier load are destroyed immediately. Then one child, named
				// pivot01, pivot02 and so on, is created for each stored position and rotation.
				if (mTransforms != null) {
						for (int i = 0; i < mTransforms.Length; ++i) {
								DestroyImmediate (mTransforms [i].gameObject);
						}
				}
				if (!GetComponent<SplineObstacleInterpolator> ()) {
						gameObject.AddComponent<SplineObstacleInterpolator> ();
				}
				mTransforms = new Transform[data.splineNodesPos.Length];
				for (int i = 0; i < mTransforms.Length; ++i) {
						GameObject node = new GameObject ();
						mTransforms [i] = node.transform;
						mTransforms [i].parent = transform;
						mTransforms [i].localPosition = data.splineNodesPos [i];
						mTransforms [i].localRotation = data.splineNodesRot [i];
						mTransforms [i].name = "pivot" + string.Format ("{0:D2}", i + 1);
				}
				// The collider is added and filled from data only if none exists, so an existing
				// BoxCollider keeps its own center and size.
				if (!GetComponent<BoxCollider> ()) {
						BoxCollider collider = gameObject.AddComponent<BoxCollider> ();
						collider.isTrigger = true;
		
						gameObject.layer = LayerMask.NameToLayer ("Obstacle");
						collider.center = data.colliderCenter;
						collider.size = data.colliderSize;
				}
				speed = data.speed;
				trackId = data.trackId;
		}
	
		public RoadSplineData Serialize ()
		{
				RoadSplineData data = new RoadSplineData ();
				data.localPosition = transform.localPosition;
				data.localRotation = transform.localRotation;
				data.localScale = transform.localScale;
				data.speed = speed;
				data.trackId = trackId;
				
				data.splineNodesPos = new Vector3[mTransforms.Length];	
				data.splineNodesRot = new Quaternion[mTransforms.Length];
				for (int i = 0; i < mTransforms.Length; ++i) {
						data.splineNodesPos [i] = mTransforms [i].localPosition;
						data.splineNodesRot [i] = mTransforms [i].localRotation;
				}		
				BoxCollider collider = GetComponent<BoxCollider> ();
				data.colliderCenter = collider.center;
				data.colliderSize = collider.size;
				return data;
		}
		void OnTriggerEnter (Collider collider)
		{
				if (collider.CompareTag ("Player") && collider.name.Equals ("Player")) {
						m_enabled = true;
						PlayerControl.self.isRoadSpline = true;
				}
		}

		bool m_enabled = false;
		void Update(){
			if(m_enabled){
				// updateTime advances by deltaTime × speed, so a ride lasts Duration / speed
				// seconds; speed 2 gives 5 seconds.
				PlayerControl.self.tr.position = getPointAtTime(updateTime);
				updateTime += Time.deltaTime * speed;
				
				// On the frame this is reached, isRoadSpline is cleared first, so the jump block
				// below is skipped.
				if(updateTime >= Duration){
					PlayerControl.self.curPath = trackId;
					PlayerControl.self.isRoadSpline = false;
					m_enabled = false;
				}
				//跳跃
				if(PlayerControl.self.isRoadSpline && PlayerControl.self.isJump){	//执行跳跃
					PlayerControl.self.doingJumpTime += Time.deltaTime;
					// Lift falls linearly with jump time: jumpSpeed 10 and gravity 20 reach zero
					// after 10 / 6 ≈ 1.67 s, which ends the jump. Each frame, the player rises by
					// the lift times the elapsed jump time.
					float upSpeed = PlayerControl.self.jumpSpeed - 0.3f * PlayerControl.self.gravity * PlayerControl.self.doingJumpTime;
					if(upSpeed <= 0){
						upSpeed = 0f;
						PlayerControl.self.isJump = false;
					}
					PlayerControl.self.tr.position += PlayerControl.self.tr.up * upSpeed * PlayerControl.self.doingJumpTime;
				}
			}
		}

		public Vector3 getPointAtTime (float time)
		{
				return mSplineInterp.GetHermiteAtTime (time);
		}

}
