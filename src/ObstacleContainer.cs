/*
 * Moves a group of obstacles parented under one container along a two-point path or a spline, once
 * the player activates it. Start prepares the chosen attribute and caches the player's transform
 * and the container's own. Init runs at level start: it clears activation, enables the collider
 * only for trigger activation and resets the attribute. While the game is in play, Update tests
 * distance activation until it latches, then UpdateLate advances the attribute each frame.
 * OnTriggerEnter latches activation for trigger mode. Serialized and Deserialize convert to and
 * from ObstacleContainerFieldInfo.
 */
using UnityEngine;
using System.Xml.Serialization;


public class ObstacleContainer : MonoBehaviour {

    public int containerId;
    public ObstacleContainerType type;

    [HideInInspector]
    public MoveObstacleAttribute moveObstacleAttribute;
    [HideInInspector]
    public SplineObstacleAttribute splineObstacleAttribute;

    private Transform playerTrans;
    private Transform trans;

    /// <summary>
    /// Activation latch: once set to true it stays true until Init clears it, and while it is true
    /// the attribute is advanced every frame.
    /// </summary>
    private bool m_enabled;


    //创建容器原点来控制子孙的炼金，专门用来做曲线移动的障碍使用，根原点的移动属性将完全被覆盖
    public Transform Child;

    /// <summary>
    /// These hold the squares of the attributes' ActiveDistance values, compared against
    /// SqrMagnitude so no square root is needed.
    /// </summary>
    private float sqrtMoveActiveDis;
    private float sqrtSplineMoveActiveDis;
    private float tempDot;

	void OnDrawGizmos()
	{
		if (type == ObstacleContainerType.两点移动 && moveObstacleAttribute != null)
		{
			moveObstacleAttribute.DrawGizmos();
		}
        else if (type == ObstacleContainerType.曲线移动 && splineObstacleAttribute != null)
        {
            splineObstacleAttribute.DrawGizmos(transform);
        }
	}

    void Start()
    {
        switch (type)
        {
            case ObstacleContainerType.两点移动:
                moveObstacleAttribute.Init(this);
                break;
            case ObstacleContainerType.曲线移动:
                // Child must exist before the spline attribute's Init, because Init receives it as
                // the transform to move.
                AddChildInSplineMode();
                splineObstacleAttribute.Init(transform,Child);
                break;
        }
        // Cached once here; Update dereferences playerTrans, so it relies on Start having run
        // first.
        playerTrans = PlayerControl.self.tr;
        trans = transform;
    }

    //曲线移动模式下，创建Child来做整体移动
    public void AddChildInSplineMode()
    {
        //检测Child，如果Child为null则创建，如果存在则直接使用
        if(Child == null)
        {
            Child = new GameObject("Spline_Child").transform;
            Child.parent = transform;
            Child.localPosition = Vector3.zero;
            Child.localRotation = Quaternion.identity;
            Child.localScale = Vector3.one;
            Child.gameObject.SetActive(true);
        }
    }

    //关卡开始时调用
    public void Init()
    {
        m_enabled = false;
        if (type == ObstacleContainerType.两点移动)
        {
            GetComponent<Collider>().enabled = moveObstacleAttribute.activeType == ActiveType.触发器激活;
            moveObstacleAttribute.Reset();
        }
        else
        {
            GetComponent<Collider>().enabled = splineObstacleAttribute.activeType == ActiveType.触发器激活;
            splineObstacleAttribute.Reset();
        }
        //移动引导距离方向标记平方
        sqrtMoveActiveDis = moveObstacleAttribute.ActiveDistance * moveObstacleAttribute.ActiveDistance;
        sqrtSplineMoveActiveDis = splineObstacleAttribute.ActiveDistance * splineObstacleAttribute.ActiveDistance;
    }

    void Update()
    {
        if (Master.gameState == GameState.游戏中 && m_enabled == false)
        {
            switch (type)
            {
                case ObstacleContainerType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.距离激活)
                    {
						if(moveObstacleAttribute.openDistanceMode)
						{
                        	// In open-distance mode the sign of ActiveDistance chooses the test
                        	// direction passed to CheckActive.
                        	m_enabled = CheckActive(sqrtMoveActiveDis, moveObstacleAttribute.ActiveDistance > 0);
						}
                        else if(!moveObstacleAttribute.openDistanceMode)
                        {
                            // Otherwise the dot product with the unit forward vector gives the
                            // container's distance along the player's facing. With ActiveDistance
                            // 20, a container 25 ahead stays idle and one 19 ahead activates; a
                            // container behind the player gives a negative value and activates at
                            // once.
                            tempDot = Vector3.Dot(playerTrans.forward,trans.position - playerTrans.position);
                            m_enabled = tempDot < moveObstacleAttribute.ActiveDistance;
                        }
                    }
                    break;
                
                case ObstacleContainerType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.距离激活)
                    {
						if(splineObstacleAttribute.openDistanceMode)
						{
                        	m_enabled = CheckActive(sqrtSplineMoveActiveDis, splineObstacleAttribute.ActiveDistance > 0);
						}
                        else if(!splineObstacleAttribute.openDistanceMode)
                        {
                            tempDot = Vector3.Dot(playerTrans.forward,trans.position - playerTrans.position);
                            m_enabled = tempDot < splineObstacleAttribute.ActiveDistance;
                        }
                    }
                    break;
            }
        }
        // Runs in the same frame as a successful check, so movement starts in the frame activation
        // happens.
        UpdateLate();
    }

	//检测是否出发激活
	private bool CheckActive(float sqrtDistance,bool isPositive)
	{
        // With a positive distance the container must be ahead of the player and closer than the
        // distance: ActiveDistance 10 gives a square of 100, and 6 units straight ahead gives 36 <
        // 100, which is true. Otherwise it must be behind and farther away: a square of 25 and 8
        // units behind gives 64 > 25, which is true.
        if(isPositive)
        {
            if (Vector3.Dot(trans.position - playerTrans.position, playerTrans.forward) > 0)
            {
                if (Vector3.SqrMagnitude(trans.position - playerTrans.position) < sqrtDistance)
                {
                    return true;
                }
            }
        }
        else
        {
            if (Vector3.Dot(trans.position - playerTrans.position, playerTrans.forward) < 0)
            {
                if (Vector3.SqrMagnitude(trans.position - playerTrans.position) > sqrtDistance)
                {
                    return true;
                }
            }
        }
		return false;
	}

    private void UpdateLate()
    {
        if (Master.gameState == GameState.游戏中 && m_enabled)
        {
            switch (type)
            {
                case ObstacleContainerType.两点移动:
                    moveObstacleAttribute.Update();
                    break;
                case ObstacleContainerType.曲线移动:
                    splineObstacleAttribute.Update();
                    break;
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // The collider is switched off so that later entries have no effect; Init re-enables
            // it for trigger activation.
            GetComponent<Collider>().enabled = false;
            m_enabled = true;
        }
    }

    //序列话自身-为编辑器所用
    public ObstacleContainerFieldInfo Serialized()
    {
        return ObstacleContainerFieldInfo.CreateObstacleContainerInfo(this);
    }
    //反序列化自身-为关卡加载所用
    public void Deserialize(ObstacleContainerFieldInfo obsInfo)
    {
        // The container must have a BoxCollider, whose center and size are restored from the saved
        // info.
        transform.localPosition = obsInfo.localPosition;
        transform.localRotation = obsInfo.localRotation;
        transform.localScale = obsInfo.localScale;
        transform.GetComponent<BoxCollider>().center = obsInfo.center;
        transform.GetComponent<BoxCollider>().size = obsInfo.size;

        type = obsInfo.type;
        switch (type)
        {
            case ObstacleContainerType.曲线移动:
                splineObstacleAttribute.Deserialize(obsInfo, transform);
                break;
            case ObstacleContainerType.两点移动:
                moveObstacleAttribute.Deserialize(obsInfo);
                break;
        }
    }
}
