/*
 * Keeps a door object a fixed distance ahead of the player along the road, then parks or removes
 * it at the end. OnStart places it startOffset behind the first node of a ground's track.
 * LateUpdate slides it forward whenever the player comes closer than distance: first by using up
 * the start offset, then along the ground's track and onto following grounds, and then along a
 * straight road read from the next map's MapNode. Once the player is 100 units past end, the door
 * is hidden and MapManager destroys it.
 */
using UnityEngine;

public class ToySceneDoor : MonoBehaviour {
	public float distance = 1000;
	public Transform end;
	public float startOffset;
	public float endOffset;
	private bool isNewRoad;
	private bool isMoveToEnd;
	private Vector3 roadDir;
	private Vector3 startPoint, endPoint;
	private float curStartOffset;
	
	public void OnStart(Ground ground){
		isNewRoad = true;
		isMoveToEnd = false;
		curStartOffset = startOffset;

		ground.SetTrackInfo(0, ground.trackNode[0].position, groundTrackInfo, false);
		transform.position = groundTrackInfo.GetCurrentTrackPosition() - groundTrackInfo.direct.normalized * startOffset;
		transform.rotation = Quaternion.LookRotation(groundTrackInfo.direct, Vector3.up);

	}

	TrackInfo groundTrackInfo = new TrackInfo();

	float GetDistanceToPlayer(){
		if(MapManager.Instance.curGround){
			return groundTrackInfo - PlayerControl.self.groundTrackInfo;
		}else{
			return groundTrackInfo.GetDistanceFromStart() + Vector3.Dot(PlayerControl.self.tr.forward, groundTrackInfo.ground.trackNode[0].position - PlayerControl.self.tr.position);
		}
	}

	void LateUpdate(){
		if(Master.gameState == GameState.Playing){
			if(Vector3.Dot(PlayerControl.self.tr.forward, PlayerControl.self.tr.position - end.position) >= 100f){
				gameObject.SetActive(false);
				MapManager.Instance.DestroyToySceneDoor();
			}else{
				float dis;
				if(curStartOffset > 0){//首个轨道
					// dis is negative by however far the player is inside distance. For example,
					// distance 1000, startOffset 200 and a door 990 ahead give dis −10 and leave
					// an offset of 190.
					dis = Vector3.Dot(groundTrackInfo.direct.normalized, transform.position - PlayerControl.self.tr.position) - distance;
					if(dis < 0){
						curStartOffset += dis;
						if(curStartOffset > 0){
							transform.position = groundTrackInfo.GetCurrentTrackPosition() - groundTrackInfo.direct.normalized * curStartOffset;
						}else{
							// Once the offset is used up, the overshoot is carried onto the track
							// position.
							groundTrackInfo -= curStartOffset;
							transform.position = groundTrackInfo.GetCurrentTrackPosition();
						}
					}
				}else{
					if(isMoveToEnd)return;
					if(isNewRoad){//新地图
						dis = GetDistanceToPlayer() - distance;
						if(dis < 0){//执行位移
							groundTrackInfo -= dis;
							// An id of −1 means the move ran off the track's end, with
							// deltaDistance holding the amount left over.
							if(groundTrackInfo.ground.nextGround == null){
								if(groundTrackInfo.id == -1){//到头了，移动到线段终点
									dis = groundTrackInfo.deltaDistance;
									// If the next map is not a scene-translate MapNode, the door
									// stays where it is.
									if(MapManager.Instance.nextMap && UpdateMapNodePoint()){
										isNewRoad = false;
										transform.position = startPoint + roadDir * dis;
										transform.rotation = Quaternion.LookRotation(roadDir, Vector3.up);
									}
									return;
								}
							}else{
								if(groundTrackInfo.id == -1){//下个地图第一个点
									dis = groundTrackInfo.deltaDistance;
									groundTrackInfo.ground = groundTrackInfo.ground.nextGround;
									groundTrackInfo = groundTrackInfo.MoveToStart() - -dis;//反方向（向前）位移
								}
							}
						}
						transform.position = groundTrackInfo.GetCurrentTrackPosition();
						transform.rotation = Quaternion.LookRotation(groundTrackInfo.direct, Vector3.up);
					}else{
						if(MapManager.Instance.curGround){
							dis = 1000f - PlayerControl.self.groundTrackInfo.GetDistanceToEnd();
							transform.position = startPoint + roadDir * dis;
						}else{//旧地图
							// dis is how far a door kept distance ahead of the player would pass
							// the capped point endPoint + endOffset. While dis is positive, the
							// door sits exactly distance ahead.
							dis = Vector3.Dot(roadDir, endPoint - PlayerControl.self.tr.position) + endOffset - distance;
							if(dis <= 0){
								if(MapManager.Instance.nextMap){
									if(UpdateMapNodePoint()){//下个是新地图，更新点
										dis = Vector3.Dot(roadDir, endPoint - PlayerControl.self.tr.position) + endOffset - distance;
										transform.position = endPoint + roadDir * endOffset - roadDir * dis;
									}else{//结束，移动到终点
										isMoveToEnd = true;
										transform.position = endPoint + roadDir * endOffset;
									}
								}
							}else{
								transform.position = endPoint + roadDir * endOffset - roadDir * dis;
							}
						}
					}
				}
			}
		}
	}

	bool UpdateMapNodePoint(){
		MapNode node = MapManager.Instance.nextMap.GetComponent<MapNode>();
		if(node && node.isSceneTranslate){
			roadDir = node.StartPoint.forward;
			startPoint = node.StartPoint.position;
			endPoint = node.EndPoint.position;
			return true;
		}
		return false;
	}
}
