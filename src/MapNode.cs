/*
 * Represents one map segment: it finds its Start, End and optional End2 child markers and keeps
 * numbered obstacle groups that start hidden and are shown or hidden one at a time. Each time the
 * segment is enabled again, it re-activates the objects recorded in obstacleList. On
 * scene-transition segments, Update waits for the player to pass the Start marker, then snaps the
 * player there and asks MapManager to change map, once per enable. OnDrawGizmos draws the lane
 * lines in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapNode : MonoBehaviour
{
    public bool isCurve = false;
    /// <summary>
    /// 临时物体集合，方便回收
    /// </summary>
    [HideInInspector]
    public List<GameObject> obstacleList = new List<GameObject>();

    private Transform startPoint;
    private Transform endPoint;
    private Transform endPoint2;

    public int ThemeID;//地图主题ID
    public int ID;//地图编号ID
    //0代表正常进入关卡 1代表奔跑中途进入关卡 2代表小车推进进入关卡
    public int transitionType;

    /// <summary>
    /// 当前地图阻挡物体组
    /// </summary>
    public ObstacleGroup[] obstacleGroup;

    //-------------------------------------------------------------------------
    //场景转换地图
    [HideInInspector]
    public bool isSceneTranslate = false;

    /// <summary>
    /// 当前激活的阻挡物体
    /// </summary>
    private ObstacleGroup curObstacle;

    /// <summary>
    /// Makes the Update hand-off fire once per enable; OnEnable clears it.
    /// </summary>
    bool isTriggered = false;

    void Awake()
    {
        // Every group starts hidden, and ShowObstacles later activates one of them. Null slots are
        // skipped.
        for (int i = 0; i < obstacleGroup.Length; i++)
        {
			if(obstacleGroup[i] != null)
            	obstacleGroup[i].gameObject.SetActive(false);
        }
    }

    public Transform StartPoint
    {
        get
        {
            // The result is cached after the first successful lookup; if no child named Start
            // exists, Find returns null and the search repeats on each access.
            if (startPoint == null)
            {
                startPoint = transform.Find("Start");
            }
            return startPoint;
        }
    }

    public Transform EndPoint
    {
        get
        {
            if (endPoint == null)
            {
                endPoint = transform.Find("End");
            }
            return endPoint;
        }
    }

    public Transform EndPoint2
    {
        get
        {
            // While transitionType is 0 and nothing is cached, End2 is never searched for and null
            // is returned.
            if (transitionType > 0 && endPoint2 == null)
            {
                endPoint2 = transform.Find("End2");
            }
            return endPoint2;
        }
    }

    private void OnDrawGizmos()
    {
        GameObject player = GameObject.Find("Player");

        if (!player)
            return;
        float ShiftDist = player.GetComponent<PlayerControl>().MaxShift;

        Transform start = transform.Find("Start");
        Transform end = transform.Find("End");


        // Draws three red lines along Start's forward direction, each as long as the Start-to-End
        // distance: the centre line and one line offset by MaxShift to each side.
        float dist = Vector3.Distance(start.position, end.position);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(start.position, start.position + start.forward * dist);

        Gizmos.DrawLine(start.position + start.right * (ShiftDist), start.position + start.right * (ShiftDist) + start.forward * dist);
        Gizmos.DrawLine(start.position - start.right * (ShiftDist), start.position - start.right * (ShiftDist) + start.forward * dist);
    }

    private void OnEnable()
    {
        isTriggered = false;
        // Removing index 0 on each pass empties the list; null entries are simply dropped.
        while (obstacleList.Count > 0)
        {
            if (obstacleList[0] != null)
            {
                obstacleList[0].SetActive(true);
            }
            obstacleList.RemoveAt(0);
        }
    }

    //场景转换地图代码
    void Update()
    {
        if (isSceneTranslate)
        {
            // The dot product turns negative once the player is past StartPoint along its forward
            // axis; e.g. forward (0,0,1), Start at z 10 and player at z 12 give -2, which fires.
            if (!isTriggered && Vector3.Dot(StartPoint.forward, StartPoint.position - PlayerControl.self.tr.position) < 0)
            {
                isTriggered = true;
                PlayerControl.self.tr.rotation = StartPoint.rotation;
                PlayerControl.self.SetSplineController(false, null);
                PlayerControl.self.AdjustPlayerPos(StartPoint.position);
                MapManager.Instance.ChangeMap(transform.name, 1, true);
            }
        }
    }

    void EnableStartPoint()
    {
        if (StartPoint.GetComponent<Collider>() != null)
            StartPoint.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// 显示阻碍物体
    /// </summary>
    public void ShowObstacles(int id)
    {
        // id is 1-based: with three groups, id 3 selects index 2, while 0 or 4 are ignored and
        // leave curObstacle unchanged.
        if (id > 0 && id <= obstacleGroup.Length)
        {
            curObstacle = obstacleGroup[id - 1];
            if (curObstacle != null)
            {
                curObstacle.gameObject.SetActive(true);
                curObstacle.ShowObstacles();
            }
        }
    }

    /// <summary>
    /// 隐藏阻碍物体
    /// </summary>
    public void HideObstacles()
    {
        // Puts the group's obstacles back, hides the group and clears curObstacle, so a second
        // call does nothing.
        if (curObstacle != null)
        {
            curObstacle.PutbackObstacles();
            curObstacle.gameObject.SetActive(false);
            curObstacle = null;
        }
    }
}
