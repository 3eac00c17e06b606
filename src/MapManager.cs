/*
 * Builds the endless road the player runs on by chaining three map pieces (previous, current,
 * next) and recycling the oldest one as the player advances. Each advance draws the next piece's
 * config from a MapRandom, resolving Special entries into skips, tutorial maps or normal content,
 * then places the new piece so its start point meets the current piece's end point. Pieces come in
 * two shapes: MapNode prefabs, which show obstacles after a delayed activation, and Ground pieces,
 * which are linked into a doubly linked list that is searched for the player's track direction. A
 * world cup side mode saves the main chain, player and camera, runs its own chain from another
 * MapRandom, and restores everything on exit. Tutorial progress persists through PlayerUtils and
 * PlayerPrefs keys.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 道路生成管理类
/// </summary>
public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Distances are in world units. Start squares each of these four into the matching sqrt*
    /// fields, and nothing shown here refreshes those squared values afterwards.
    /// </summary>
    [HowinInspectorLabel("道路障碍物动态出场距离")]
    public float showObstacleDistance = 1800;//道路障碍物动态出场距离
    [HowinInspectorLabel("道路障碍物动态回收距离")]
    public float hideObstacleDistance = 300;//道路障碍物动态回收距离
    [HowinInspectorLabel("道路装饰物动态出场距离")]
    public float showBuildDistance = 1200; //道路装饰物动态出场距离
    [HowinInspectorLabel("道路装饰物动态回收距离")]
    public float hideBuildDistance = 150;//道路装饰物动态回收距离

    /// <summary>
    /// Assigned in Start, or lazily by the Instance getter when it is read before Start runs.
    /// </summary>
    private static MapManager instance;
    /// <summary>
    /// Main sequence for the normal run. AddMapAtMap, InitMapData and GetNextMap read its SceneID
    /// even while world cup mode uses another MapRandom.
    /// </summary>
    public MapRandom mapRandom;//地图随机生成对象

    /// <summary>
    /// In world cup mode, EnterWorldCupScene picks this one or dribbleMapRandom by isHitBallMode
    /// and stores the choice in worldCupMapRandom.
    /// </summary>
    public MapRandom hitBallMapRandom;//地图随机生成对象
    public MapRandom dribbleMapRandom;//地图随机生成对象

    /// <summary>
    /// ChangeMap, ChangeWorldCupMap and AddTranslateMap shift these slots: next becomes current,
    /// current becomes previous, and the old previous is recycled through DestroyMap.
    /// </summary>
    public GameObject preMap; //上一个场景地图
    public GameObject curMap; //当前场景地图
    public GameObject nextMap; //下一个场景地图
    public GameObject startScene; //起始场景地图

    /// <summary>
    /// GetKickItem indexes this array at random, so it must hold at least one prefab when that is
    /// called.
    /// </summary>
    public GameObject[] KickItems = null;
    public GameObject[] CaiHongTansRoads = null;
    public GameObject[] FIFARoads = null;

    /// <summary>
    /// Hold at most one live instance each. destroyFuliRoad destroys them and nulls the references.
    /// </summary>
    private GameObject caiHongRoad = null;
    private GameObject fifaRoad = null;

    /// <summary>
    /// Hold the squares of the matching distances above, set in Start, so they can be compared
    /// against squared distances.
    /// </summary>
    [HideInInspector]
    public float sqrtObstacleShowDistance;
    [HideInInspector]
    public float sqrtObstacleHideDistance;
    [HideInInspector]
    public float sqrtBuildShowDistance;
    [HideInInspector]
    public float sqrtBuildHideDistance;

    /// <summary>
    /// Head of the Ground linked list that GetMoveDirection searches first. AddMapAtMap sets it to
    /// null whenever the current piece is a MapNode.
    /// </summary>
    [HideInInspector]
    public Ground curGround = null; //当前路段
    [HideInInspector]
    public Ground nextGround = null; //下一路段

    /// <summary>
    /// Holds passMapCount only in encoded string form through the passMapCount property. Init
    /// assigns 0 through that setter before counting begins.
    /// </summary>
    private string passMapReg = ""; //通过地图总数
    private int MapCountPerScene = 18;
    /// <summary>
    /// Name of the last road passed to ChangeMap. A repeated call with the same name is ignored,
    /// and SurrectionPlayer stores the current map's name here.
    /// </summary>
    private string nextRoadName = "";
    public GameObject toysCityDoor;
    /// <summary>
    /// The spawned door instance. isToysDoorShow stops a second door from spawning until
    /// DestroyToySceneDoor clears both.
    /// </summary>
    private GameObject toysDoorObj;
    private int normalMapCount = 0;
    public int themeMapCount = 0;
    public int totalMapCount;

    private bool isInbossScene;
    public int themeId; //道路主题ID
    /// <summary>
    /// Set by ShowTranslateMap and consumed by the next GetNextMap, which then returns a transition
    /// map and resets the sequence to the theme's first entry.
    /// </summary>
    private bool isShowTranslate = false;

    //记录障碍信息
    [HideInInspector]
    public MapConfig preMapConfig;
    [HideInInspector]
    public MapConfig curMapConfig;
    [HideInInspector]
    public MapConfig nextMapConfig;

    [HideInInspector]
    public bool isRunRopeTutorial;
    [HideInInspector]
    public bool isWorldCupTutorial;
    [HideInInspector]
    public bool isShootGoalTutorial;
    /// <summary>
    /// The *Start flags mean a tutorial is armed and waiting for its Special entry. isRopeTutorial
    /// and isSwimTutorial mean the tutorial maps are being served now, which GetNextMap checks.
    /// </summary>
    private bool isRopeTutorialStart;
    private bool isSwimTutorialStart;
    private bool isRopeTutorial;
    private bool isSwimTutorial;

    public bool isAwardMap = false;//是否是奖励关

    /// <summary>
    /// Set when a tutorial map is inserted. The next AddNextMapConfig call skips that many sequence
    /// entries once, then resets it to 0.
    /// </summary>
    private int skipMapCount;
    /// <summary>
    /// Snapshot of PlayEndlessTimer taken in Init. It offsets the index into Special entries'
    /// probability lists for the whole run.
    /// </summary>
    private int startPlayEndlessTimer;
    private int playFlyTimer;

    [HowinInspectorLabel("测试游泳教学")]
    public bool testSwimTutorial;
    [HowinInspectorLabel("测试荡绳子教学")]
    public bool testRopeTutorial;

    private bool isToysDoorShow; //玩具城的大门已经产生

    /// <summary>
    /// True between EnterWorldCupScene and EndWorldCupScene, and also after SetWorldCupDribbleMode.
    /// ChangeMap routes to ChangeWorldCupMap while it is set.
    /// </summary>
    private bool isWorldCupMode;
    [HideInInspector]
    public bool isHitBallMode;
    private MapRandom worldCupMapRandom; //地图随机生成对象
    [HideInInspector]
    public bool isWorldCupScene;//世界杯场景

    /// <summary>
    /// Snapshot taken by EnterWorldCupScene and written back by EndWorldCupScene, so the main run
    /// resumes where it paused.
    /// </summary>
    private Vector3 playerPos;
    private Vector3 cameraPos;
    private Vector3 mapStartPos;
    private Quaternion playerRot;
    private Quaternion cameraRot;
    private GameObject tmpPreMap; //上一个场景地图
    private GameObject tmpCurMap; //当前场景地图
    private GameObject tmpNextMap; //下一个场景地图
    private MapConfig tmpPreMapConfig;
    private MapConfig tmpCurMapConfig;
    private MapConfig tmpNextMapConfig;
    private string tmpNextRoadName;
    private int tmpCurPath;
    private int tmpShiftDirect;
    private float tmpCurOffsetX;
    /// <summary>
    /// Not captured on entry. EndWorldCupScene restores the player's speed from whatever
    /// SetTempPlayerSpeed last stored, or 0 if it was never called.
    /// </summary>
    private float tmpPlayerSpeed;

    public Vector3 curMapStartPos;
    private int mapId;//当前地图Id

    /// <summary>
    /// Filled by ChangeCharaterState and CheckSplineState with the node range of the current lead
    /// line.
    /// </summary>
    [HideInInspector]
    public Spline spline;
    [HideInInspector]
    public bool IsSpline = false;

    /// <summary>
    /// Caches the squared distances, and copies both world cup tutorial flags from PlayerPrefs so
    /// AddNextMapConfig can read plain fields.
    /// </summary>
    void Start()
    {
        instance = this;
        sqrtObstacleShowDistance = showObstacleDistance * showObstacleDistance;
        sqrtObstacleHideDistance = hideObstacleDistance * hideObstacleDistance;
        sqrtBuildShowDistance = showBuildDistance * showBuildDistance;
        sqrtBuildHideDistance = hideBuildDistance * hideBuildDistance;
        isWorldCupTutorial = IsWorldCupTutorial;
        isShootGoalTutorial = IsShootGoalTutorial;
    }

    /// <summary>
    /// 单例
    /// </summary>
    public static MapManager Instance
    {
        get
        {
            // If this is read before Start, it needs a scene object named "Managers" that carries
            // this component. Otherwise GameObject.Find returns null and the GetComponent call
            // throws.
            if (instance == null)
            {
                instance = GameObject.Find("Managers").GetComponent<MapManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Once the guide is not active, a stored stage of 0 is promoted to 1 and saved. The rope
        // tutorial can then be armed by AddNextMapConfig.
        startPlayEndlessTimer = PlayEndlessTimer;
        if(startPlayEndlessTimer == 0 && PriviVelManager.getInstance().mInf != null && !PriviVelManager.getInstance().mInf.IsGuide())
        {
            PlayEndlessTimer = 1;
            startPlayEndlessTimer = 1;
        }
        // The Inspector test switches arm a tutorial regardless of the stored stage.
        if (testRopeTutorial) isRopeTutorialStart = true;
        if (testSwimTutorial) isSwimTutorialStart = true;
        isRopeTutorial = isSwimTutorial = false;
        isRunRopeTutorial = GameUI.Is_Swim_Guide = false;
        // Loaded straight into the field, not through the PlayFlyTimer property, so the load does
        // not write the value back.
        playFlyTimer = PlayerUtils.GetInt("PlayFlyTimer", 0);

        preMapConfig = nextMapConfig = curMapConfig = null;
        AssetManager.self.Reset();
        // The start scene is spawned at the origin as the current piece. AddFirstMap then attaches
        // the first drawn piece to its end point.
        curMap = (GameObject)Instantiate(startScene, Vector3.zero, Quaternion.identity);
        curMap.name = "startScene";
        curMap.SetActive(true);
        themeId = 1;
        isInbossScene = false;
        isShowTranslate = false;
        isWorldCupMode = false;
        totalMapCount = 1;
        themeMapCount = 0;
        normalMapCount = 0;
        // Goes through the encoding setter, which gives passMapReg a valid value before
        // getPassedMapCount or ChangeMap read it.
        passMapCount = 0;
        skipMapCount = 0;
        isAwardMap = false;
        AssetManager.self.guideMapId = 0;
        mapRandom.ResetMapRandom();
        BossManager.self.isBeatCurThemeBoss = false;
        destroyFuliRoad();
        DestroyToySceneDoor();
        ResetNextRoadName();
    }

    public void EnterWorldCupScene()
    {
        // A second call while already in world cup mode does nothing, so the saved main-run state
        // is never overwritten by world cup state.
        if (!isWorldCupMode)
        {
            playerPos = PlayerControl.self.tr.position;
            // The restore point sits 30 units above the map start point's height, so on exit the
            // player is put back above the road.
            playerPos.y = PlayerControl.self.mapStartPoint.y + 30;
            playerRot = PlayerControl.self.tr.rotation;
            mapStartPos = PlayerControl.self.mapStartPoint;
            cameraPos = CameraFollow.self.transform.position;
            cameraRot = CameraFollow.self.transform.rotation;
            tmpPreMap = preMap;
            tmpCurMap = curMap;
            tmpNextMap = nextMap;
            // Emptying the slots makes ChangeWorldCupMap start the side chain without recycling
            // any main-run map.
            preMap = curMap = nextMap = null;
            tmpPreMapConfig = preMapConfig;
            tmpCurMapConfig = curMapConfig;
            tmpNextMapConfig = nextMapConfig;
            preMapConfig = curMapConfig = nextMapConfig = null;
            tmpNextRoadName = nextRoadName;
            tmpCurPath = PlayerControl.self.curPath;
            tmpCurOffsetX = PlayerControl.self.curOffX;
            tmpShiftDirect = PlayerControl.self.shiftDirect;
            isWorldCupMode = true;
            worldCupMapRandom = isHitBallMode ? hitBallMapRandom : dribbleMapRandom;
            if (!isHitBallMode) PlayerControl.self.CreateFootball();
            worldCupMapRandom.ResetMapRandom();
            // isMainRandom is false, so the tutorial arming at the start of scene 1 is skipped.
            // The first world cup piece is placed 5000 units along the player's up axis, away from
            // the main road.
            if (AddNextMapConfig(worldCupMapRandom,false))
            {
                PlayerControl.self.curSpeed = nextMapConfig.speed;
                nextMap = AssetManager.self.GetNormalMapById(worldCupMapRandom.SceneID,nextMapConfig.mapID);
                nextMap.transform.rotation = PlayerControl.self.transform.rotation;

                nextMap.transform.position = PlayerControl.self.transform.position + PlayerControl.self.transform.up * 5000;
                StartCoroutine(InitMapComponent(nextMap));

                nextMap.GetComponent<MapNode>().ShowObstacles(nextMapConfig.obstacleID);
            }
            // Shifts the piece just placed into curMap and appends its successor, which is why the
            // Start lookup below reads curMap.
            ChangeWorldCupMap();
            Transform start = curMap.transform.Find("Start");
            // The player lands 50 units ahead of and 30 above the Start marker, and moves to path
            // 0 with no lateral offset.
            PlayerControl.self.transform.position = start.position + start.forward * 50 + start.up * 30;
            PlayerControl.self.curPath = 0;
            PlayerControl.self.curOffX = 0;
            PlayerControl.self.mapStartPoint = start.position;
            // The camera moves by the same displacement as the player, measured from the saved
            // position, so its framing is kept.
            CameraFollow.self.transform.position += PlayerControl.self.transform.position - playerPos;
            // The controller runs with a skin width of 0.08 in this mode. EndWorldCupScene puts
            // back PlayerControl's own skinWidth value.
            PlayerControl.self.controller.skinWidth = 0.08f;
            if(MusicManager.self) MusicManager.self.PlayWorldCupBackMusic();
        }
    }

    public void ResetWorldCupScene()
    {
        // Restarts the current world cup piece. It refreshes obstacles from curMapConfig and moves
        // the player back to Start, so curMap and curMapConfig must be set.
        MapNode node = curMap.GetComponent<MapNode>();
        node.HideObstacles();
        node.ShowObstacles(curMapConfig.obstacleID);

        Vector3 oldPos = PlayerControl.self.tr.position;
        Transform start = curMap.transform.Find("Start");
        PlayerControl.self.transform.position = start.position + start.forward * 50 + start.up * 30;
        PlayerControl.self.curPath = 0;
        PlayerControl.self.curOffX = 0;
        PlayerControl.self.mapStartPoint = start.position;
        CameraFollow.self.transform.position += PlayerControl.self.transform.position - oldPos;
        Master.gameState = GameState.Playing;
    }

    public void EndWorldCupScene()
    {
        // Recycles every world cup piece, then restores the saved map slots, configs, road name
        // and player and camera state. This only happens while the mode is active.
        if (isWorldCupMode)
        {
            isWorldCupMode = false;
            PlayerControl.self.tr.position = playerPos;
            PlayerControl.self.tr.rotation = playerRot;
            PlayerControl.self.mapStartPoint = mapStartPos;
            PlayerControl.self.curPath = tmpCurPath;
            PlayerControl.self.curOffX = tmpCurOffsetX;
            PlayerControl.self.shiftDirect = tmpShiftDirect;
            PlayerControl.self.curSpeed = tmpPlayerSpeed;
            CameraFollow.self.transform.position = cameraPos;
            CameraFollow.self.transform.rotation = cameraRot;
            if (preMap) DestroyMap(preMap);
            if (curMap) DestroyMap(curMap);
            if (nextMap) DestroyMap(nextMap);
            preMap = tmpPreMap;
            curMap = tmpCurMap;
            nextMap = tmpNextMap;
            preMapConfig = tmpPreMapConfig;
            curMapConfig = tmpCurMapConfig;
            nextMapConfig = tmpNextMapConfig;
            nextRoadName = tmpNextRoadName;
            if (!isHitBallMode) PlayerControl.self.DestroyFootball();
            PlayerControl.self.controller.skinWidth = PlayerControl.self.skinWidth;

            if(MusicManager.self) MusicManager.self.PlayBackgroundMusic();
        }
    }

    public void SetTempPlayerSpeed(float speed)
    {
        tmpPlayerSpeed = speed;
    }

    public bool PauseBuildLogic(Vector3 buildPos)
    {
        // For example, a build 2500 units from the player in world cup mode returns true, while
        // one 1500 units away, or any build outside the mode, returns false.
        return isWorldCupMode && Vector3.Distance(buildPos,PlayerControl.self.tr.position) > 2000;
    }

    public bool IsWorldCupMode
    {
        get { return isWorldCupMode; }
    }

    public bool IsWorldCupDribbleMode()
    {
        return isWorldCupMode && !isHitBallMode;
    }

    /// <summary>
    /// Sets the mode flags without taking the snapshot that EnterWorldCupScene takes. A later
    /// EnterWorldCupScene call then does nothing, because isWorldCupMode is already true.
    /// </summary>
    public void SetWorldCupDribbleMode()
    {
        isWorldCupMode = true;
        isHitBallMode = false;
    }

    public void destroyFuliRoad()
    {
        if (caiHongRoad != null)
        {
            Destroy(caiHongRoad);
            caiHongRoad = null;
        }
        if (fifaRoad != null)
        {
            Destroy(fifaRoad);
            fifaRoad = null;
        }
    }

    public void DestroyToySceneDoor()
    {
        isToysDoorShow = false;
        if(toysDoorObj)
        {
            Destroy(toysDoorObj);
            toysDoorObj = null;
        }
    }

    public void ShowToySceneDoor(Ground ground)
    {
        // Spawns the door only for a Ground whose sceneID is 4, only when a door prefab is
        // assigned, and at most once until DestroyToySceneDoor runs.
        if(!toysDoorObj && toysCityDoor && ground.sceneID == 4 && !isToysDoorShow)
        {
            isToysDoorShow = true;
            toysDoorObj = (GameObject)Instantiate(toysCityDoor);
            toysDoorObj.SetActive(true);
            toysDoorObj.GetComponent<ToySceneDoor>().OnStart(ground);
        }
    }

    public void WorldCupTutorialEnd()
    {
        // Clears both the cached field and the stored PlayerPrefs key, so the tutorial stays
        // finished in later sessions.
        isWorldCupTutorial = false;
        IsWorldCupTutorial = false;
    }

    public void ShootGoalTutorialEnd()
    {
        isShootGoalTutorial = false;
        IsShootGoalTutorial = false;
    }

    public void addCaiHongTrans()
    {
        if (CaiHongTansRoads.Length == 0)return;
        // Picks a random prefab and turns it to the player's rotation before moving it. The
        // translation then moves its "Start" child exactly onto the player, using Start's rotated
        // world position.
        caiHongRoad = (GameObject)Instantiate(CaiHongTansRoads[UnityEngine.Random.Range(0, CaiHongTansRoads.Length)]);
        caiHongRoad.transform.rotation = PlayerControl.self.transform.rotation;
        caiHongRoad.transform.position = caiHongRoad.transform.position + PlayerControl.self.transform.position - caiHongRoad.transform.Find("Start").position;
    }

    public void addFIFARoad()
    {
        if (FIFARoads.Length == 0) return;
        // Same alignment as addCaiHongTrans, but the road is lifted 500 units along the player's
        // up axis. The player is placed 30 units ahead of and 10 above Start, and the main camera
        // gets Start's position and local euler angles.
        fifaRoad = (GameObject)Instantiate(FIFARoads[UnityEngine.Random.Range(0, FIFARoads.Length)]);
        fifaRoad.transform.rotation = PlayerControl.self.transform.rotation;
        fifaRoad.transform.position = fifaRoad.transform.position + PlayerControl.self.transform.position - fifaRoad.transform.Find("Start").position + PlayerControl.self.transform.up * 500;
        PlayerControl.self.transform.position = fifaRoad.transform.Find("Start").position + fifaRoad.transform.Find("Start").forward * 30 + PlayerControl.self.transform.up * 10;
        Camera.main.transform.position = fifaRoad.transform.Find("Start").position;
        Camera.main.transform.localEulerAngles = fifaRoad.transform.Find("Start").localEulerAngles;
        fifaRoad.SetActive(true);
    }

    public void AddFirstMap()
    {
        // With the guide active, GetNextMap serves the guide map. Otherwise the config slots are
        // shifted here and the drawn entry's map is loaded by ID. If AddNextMapConfig returns
        // false, it has already set nextMap to a tutorial map.
        if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide())
            nextMap = GetNextMap();
        else
        {
            preMapConfig = curMapConfig;
            curMapConfig = nextMapConfig;
            if (AddNextMapConfig(mapRandom, true))
            {
                nextMap = AssetManager.self.GetNormalMapById(mapRandom.SceneID, nextMapConfig.mapID);
            }
        }           
        AddMapAtMap(curMap,nextMap);
    }

    /// <summary>
    /// Returns true when nextMapConfig holds a playable entry for the caller to load by mapID.
    /// Returns false when it has placed a tutorial map in nextMap itself through GetNextMap, which
    /// also shifts the config slots and leaves nextMapConfig null. Special entries are resolved in
    /// a loop, because a skip can land on another Special entry.
    /// </summary>
    public bool AddNextMapConfig(MapRandom mapRandom, bool isMainRandom)
    {
        // Only at the first entry of scene 1 in the main sequence: stored stage 1 arms the rope
        // tutorial and stage 2 arms the swim tutorial.
        if(isMainRandom && mapRandom.SceneID == 1 && mapRandom.SceneMapId == 0)
        {
            isRopeTutorialStart = testRopeTutorial || PlayEndlessTimer == 1;
            isSwimTutorialStart = testSwimTutorial || PlayEndlessTimer == 2;
        }

        if (skipMapCount > 0)
        {
            nextMapConfig = mapRandom.SkipMap(skipMapCount);
            skipMapCount = 0;
        }
        else
        {
            nextMapConfig = mapRandom.GetNextMapContent();
        }

        // In a Special entry, mapID chooses the rule, while obstacleID and decorationID are reused
        // as counts of entries to skip.
        while (nextMapConfig.type == MapType.Special)
        {
            if (nextMapConfig.mapID == 0)
            {
                // info is a comma list of probabilities indexed by loop plus
                // startPlayEndlessTimer, clamped to the last item. For example, with info
                // "0.2,0.5,0.8", loop 0 and stage 1, the chance is 0.5; at index 5 it is 0.8.
                // Below the chance, obstacleID entries are skipped; otherwise the next entry is
                // taken.
                string[] infos = nextMapConfig.info.Split(',');
                int index = nextMapConfig.loop + startPlayEndlessTimer;
                float fright = float.Parse(index < infos.Length ? infos[index] : infos[infos.Length - 1]);
                if (UnityEngine.Random.Range(0f, 1f) < fright)
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.obstacleID);
                }
                else
                {
                    nextMapConfig = mapRandom.GetNextMapContent();
                }
            }
            else if (nextMapConfig.mapID == 1)
            {
                // Uses the same probability lookup as mapID 0, but both outcomes skip: obstacleID
                // entries when the roll is under the chance, decorationID entries otherwise.
                string[] infos = nextMapConfig.info.Split(',');
                int index = nextMapConfig.loop + startPlayEndlessTimer;
                float fright = float.Parse(index < infos.Length ? infos[index] : infos[infos.Length - 1]);
                if (UnityEngine.Random.Range(0f, 1f) < fright)
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.obstacleID);
                }
                else
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.decorationID);
                }
            }
            else if (nextMapConfig.mapID == 2)
            {
                // Consumes the armed flag and switches the rope tutorial on, so GetNextMap now
                // returns rope maps starting from index 0. obstacleID is kept as the skip count
                // for the next draw.
                if (isRopeTutorialStart)
                {
                    isRopeTutorialStart = false;
                    isRopeTutorial = true;
                    AssetManager.self.ropeMapId = 0;
                    PlayerControl.self.ropeFlap.IsTutorial = true;
                    skipMapCount = nextMapConfig.obstacleID;
                    nextMap = GetNextMap();
                    return false;
                }
                else if (PlayEndlessTimer < 2)
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.decorationID);
                }
                else
                {
                    nextMapConfig = mapRandom.GetNextMapContent();
                }             
            }
            else if (nextMapConfig.mapID == 3)
            {
                // Mirrors the rope branch for swimming: it serves swim maps from index 0 when
                // armed, and skips by decorationID entries until stage 3.
                if (isSwimTutorialStart)
                {
                    isSwimTutorialStart = false;
                    isSwimTutorial = true;
                    AssetManager.self.swimMapId = 0;
                    skipMapCount = nextMapConfig.obstacleID;
                    nextMap = GetNextMap();
                    return false;
                }
                else if(PlayEndlessTimer < 3)
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.decorationID);
                }
                else
                {
                    nextMapConfig = mapRandom.GetNextMapContent();
                }               
            }
            else if (nextMapConfig.mapID == 4)
            {
                // Branches on the role. For example, in the world cup tutorial a non-Qiang role
                // skips obstacleID entries and is forced to obstacle set 1, while the Qiang role
                // takes the next entry with obstacle set 4. mapID 5 swaps the two roles.
                if (!PlayerControl.self.IsRoleQiang())
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.obstacleID);
                    if (isWorldCupTutorial)
                    {
                        nextMapConfig.obstacleID = 1;
                    }
                }
                else
                {
                    nextMapConfig = mapRandom.GetNextMapContent();
                    if (isWorldCupTutorial)
                    {
                        nextMapConfig.obstacleID = 4;
                    }
                }
            }
            else if (nextMapConfig.mapID == 5)
            {
                if (PlayerControl.self.IsRoleQiang())
                {
                    nextMapConfig = mapRandom.SkipMap(nextMapConfig.obstacleID);
                    if (isWorldCupTutorial)
                    {
                        nextMapConfig.obstacleID = 4;
                    }
                }
                else
                {
                    nextMapConfig = mapRandom.GetNextMapContent();
                    if (isWorldCupTutorial)
                    {
                        nextMapConfig.obstacleID = 1;
                    }
                }
            }
        }
        return true;
    }

    public void EndRopeTutorial()
    {
        if (isRopeTutorial)
        {
            isRopeTutorial = false;
            // Saving stage 2 lets the next run arm the swim tutorial at the start of scene 1.
            PlayEndlessTimer = 2;
        }
    }

    public void EndSwimTutorial()
    {
        if (isSwimTutorial)
        {
            // Only clears the flag. The stored stage moves to 3 in EndTutorial when the swim guide
            // flag is set.
            isSwimTutorial = false;
        }
    }

    public void EndTutorial()
    {
        if(isRunRopeTutorial)
        {
            isRunRopeTutorial = false;
            PlayEndlessTimer = 2;
        }
        if (GameUI.Is_Swim_Guide)
        {
            GameUI.Is_Swim_Guide = false;
            PlayerControl.self.preLocation = PlayerControl.self.transform.position;
            PlayerControl.self.UnLockAction();
            PlayEndlessTimer = 3;
        }
    }

    public int CurThemeId()
    {
        return themeId;
    }

    public void EnterBossScene()
    {
        isInbossScene = true;
    }

    public void LeaveBossScene()
    {
        isInbossScene = false;
    }

    public bool isGeneredCurMap(string roadName)
    {
        // True when roadName was the last name accepted by ChangeMap, meaning that road has
        // already triggered generation.
        if (nextRoadName == roadName)
            return true;
        else
            return false;
    }

    public void SurrectionPlayer()
    {
        // Revives the player. While the scene sequence still has entries, the chain is first
        // advanced under a fresh name.
        if(!mapRandom.IsSceneMapFinished())
        {
            nextRoadName = "";
            ChangeMap("_" + Time.time);
        }
        Transform start;
        if (curMap)
        {
            // Storing the current map's name makes a later ChangeMap call with that name a no-op,
            // so the revived piece does not advance the chain again.
            nextRoadName = curMap.name;
            MapNode node = curMap.GetComponent<MapNode>();
            if (node != null)
            {
                start = node.StartPoint;
            }
            else
            {
                start = curMap.GetComponent<Ground>().StartPoint;
            } 
            PlayerControl.self.transform.rotation = start.rotation;
            // The player is set 5 units above the start point along its up axis, after taking the
            // start point's rotation. A MapNode piece must also carry a BuildGroup for the reset
            // below.
            PlayerControl.self.transform.position = start.position + PlayerControl.self.transform.up * 5;
            PlayerControl.self.mapStartPoint = start.position;

            if (node != null)
            {
                curMap.GetComponent<BuildGroup>().Reset();
            }
               
        }
        else if (nextMap)
        {
            nextRoadName = nextMap.name;
            MapNode node = nextMap.GetComponent<MapNode>();
            if (node != null)
            {
                start = node.StartPoint;
            }
            else
            {
                start = nextMap.GetComponent<Ground>().StartPoint;
            }
            PlayerControl.self.transform.rotation = start.rotation;
            PlayerControl.self.transform.position = start.position + PlayerControl.self.transform.up * 5;
            PlayerControl.self.mapStartPoint = start.position;
            // Advancing after the placement turns the former next piece into the current one and
            // appends a new successor.
            ChangeMap("_" + Time.time);
        }
    }

    /// <summary>
    /// 获取当前地图索引
    /// </summary>
    /// <returns></returns>
    public int getPassedMapCount()
    {
        return passMapCount;
    }

    //通过地图总数
    private int passMapCount
    {
        // Reads and writes go through MD5Code, so the value is always stored in passMapReg in its
        // encoded form.
        get { return int.Parse(MD5Code.Decode(passMapReg)); }
        set { passMapReg = MD5Code.Encode(value.ToString()); }
    }

    public string GetNextRoadName()
    {
        return nextRoadName;
    }

    public void ResetNextRoadName()
    {
        nextRoadName = "";
    }

    //添加下一段路
    public void ChangeMap(string roadName = "", int type = 1, bool recyclePreMap = true)
    {
        // For example, right after ResetNextRoadName a call with the default empty name returns at
        // once, because "" matches the stored name.
        if (nextRoadName == roadName) return;
        nextRoadName = roadName;
        if (isWorldCupMode)
        {
            ChangeWorldCupMap();
        }
        else
        {
            // With recyclePreMap false, the old previous piece is dropped from the chain without
            // going through DestroyMap.
            if (recyclePreMap && preMap)
            {
                DestroyMap(preMap);
            }
            
            preMap = curMap;
            curMap = nextMap;
            
            // Speed only rises to the entered piece's configured speed. nextMapConfig still
            // describes that piece here, because GetNextMap shifts it below. Once the player
            // reaches speedMax, it is left alone.
            if (PlayerControl.self.curSpeed < PlayerControl.self.speedMax)
            {
                if (nextMapConfig != null)
                {
                    PlayerControl.self.curSpeed = nextMapConfig.speed;
                }
            }
            // While a scene load is in progress, a scene transition map is appended instead of
            // drawing from the sequence.
            if (SceneLoadManager.self.startLoading)
            {
                nextMap = AssetManager.self.GetSceneTranslateMap(mapRandom.SceneID);
                nextMap.name = nextMap.name + "_" + Time.time;
            }
            else
            {
                nextMap = GetNextMap();
                nextMap.name = nextMap.name + "_" + Time.time;
            }
            AddMapAtMap(curMap, nextMap, type);
            // Only main-run advances are counted, not world cup ones.
            passMapCount += 1;
        }
    }

    /// <summary>
    /// Advances the world cup chain from worldCupMapRandom. When AddNextMapConfig returns false,
    /// nextMap has already been set by GetNextMap.
    /// </summary>
    public void ChangeWorldCupMap()
    {
        if (preMap) DestroyMap(preMap);
        preMap = curMap;
        curMap = nextMap;
        preMapConfig = curMapConfig;
        curMapConfig = nextMapConfig;
        if (AddNextMapConfig(worldCupMapRandom, false))
        {
            // An entry with loop above 0 ends the side chain: nextMap and nextMapConfig become
            // null and nothing is appended after the current piece.
            if (nextMapConfig.loop > 0)
            {
                nextMapConfig = null;
                nextMap = null;
                return;
            }

            nextMap = AssetManager.self.GetNormalMapById(worldCupMapRandom.SceneID, nextMapConfig.mapID);
        }
        nextMap.name = nextMap.name + "_" + Time.time;
        AddMapAtMap(curMap, nextMap,1);
    }

    public void RecyclePreMap()
    {
        if (preMap)
        {
            DestroyMap(preMap);
            preMap = null;
        }
    }

    public int GetNextTheme()
    {
        return 0;
    }

    public void AddTranslateMap(int themeId)
    {
        if (preMap)
        {
            DestroyMap(preMap);
        }

        preMap = curMap;
        curMap = nextMap;
        totalMapCount++;

        // Falls back to a regular next map when no transition map exists for this theme.
        nextMap = AssetManager.self.GetSceneTranslateMap(themeId);
        if (nextMap == null)
        {
            nextMap = GetNextMap();
        }
        AddMapAtMap(curMap, nextMap);
    }

    /// <summary>
    /// Places next so that its start marker sits on cur's exit, and keeps the Ground linked list in
    /// step with the chain. For example, if the exit is at (0,0,100) facing +Z and the start
    /// marker's local position is (0,0,-20) with identity local rotation, next gets identity
    /// rotation and position (0,0,120).
    /// </summary>
    public void AddMapAtMap(GameObject cur, GameObject next, int type = 1)
    {
        Transform startTransfrom = null;
        Transform endTransfrom = null;
        MapNode curNode = cur.GetComponent<MapNode>();
        if (curNode != null)
        {
            // A MapNode piece breaks the Ground list: the previous Ground loses its forward link
            // and curGround becomes null.
            if (curGround != null)
            {
                curGround.nextGround = null;
                curGround = null;
            }
                
            // type 1 uses the main exit and type 2 uses EndPoint2. No other value selects an exit.
            if (type == 1)
            {
                endTransfrom = curNode.EndPoint;
            }
            else if (type == 2)
            {
                endTransfrom = curNode.EndPoint2; 
            }
            // Marks award pieces outside world cup mode: MapNode IDs 26 to 28 in scene 1, or 17 to
            // 18 in scene 2.
            if(!isWorldCupMode && mapRandom.SceneID == 1 && curNode.ID >= 26 && curNode.ID <= 28)
            {
                isAwardMap = true;
            }
            else if(!isWorldCupMode && mapRandom.SceneID == 2 && curNode.ID >= 17 && curNode.ID <= 18)
            {
                isAwardMap = true;
            }
            else
            {
                isAwardMap = false;
            }
        }
        else
        {
            // A Ground piece is appended to the list and becomes curGround, and its
            // DefaultEndPoint is used as the exit.
            Ground ground = cur.GetComponent<Ground>();
            if (curGround != null)
            {
                curGround.nextGround = ground;
            }
            ground.preGround = curGround;
            curGround = ground;
            endTransfrom = curGround.DefaultEndPoint;
            isAwardMap = false;
        }

        MapNode nextNode = next.GetComponent<MapNode>();
        if (nextNode != null)
        {
            startTransfrom = nextNode.StartPoint;
            if (curGround != null) curGround.nextGround = null;
            nextGround = null;
        }
        else
        {
            nextGround = next.GetComponent<Ground>();
            if (curGround != null)
            {
                curGround.nextGround = nextGround;
            }
            nextGround.preGround = curGround;
            startTransfrom = nextGround.DefaultStartPoint;
        }

        // Rotating by the inverse of the start marker's local rotation makes the marker's world
        // rotation equal the exit's. The position step then moves the marker onto the exit.
        next.transform.rotation = Quaternion.Inverse(startTransfrom.localRotation) * endTransfrom.rotation;
        next.transform.position = endTransfrom.position - next.transform.rotation * startTransfrom.localPosition;

        if (nextNode != null)
        {
            // MapNode pieces are activated through the delayed coroutine. Ground pieces are set up
            // at once from nextMapConfig, whose fields InitMapData reads directly.
            StartCoroutine(InitMapComponent(next));
            if (nextMapConfig != null)
            {
                nextNode.ShowObstacles(nextMapConfig.obstacleID);
            }
        }
        else
        {
            InitMapData(next, nextMapConfig);
        }
    }

    private void InitMapData(GameObject map, MapConfig mapConfig)
    {
        if (map == null) return;
        if(!map.activeSelf)map.SetActive(true);

        // The road mesh is generated only once per object, guarded by isCreated, so pooled pieces
        // are not rebuilt.
        RoadModelGenerator generator = map.GetComponent<RoadModelGenerator>();
        if(generator != null && !generator.isCreated)
        {
            generator.CreateRoadModel();
        }

        Obstacles obs = map.GetComponent<Obstacles>();
        Ground ground = map.GetComponent<Ground>();
        ground.sceneID = mapConfig.sceneID;
        ground.obstacleID = mapConfig.obstacleID;
        ground.buildID = mapConfig.decorationID;
        ground.SceneID = mapRandom.SceneID;
        ground.SceneMapId = mapRandom.SceneMapId;
        // The default track node is chosen from pathID before Reset runs with the same pathID.
        ground.SetDefaultTrackNode(mapConfig.pathID);

        if (obs != null)
        {
            obs.SetObstacleID(mapConfig.obstacleID, mapConfig.decorationID, ground.buildLoadType);
        }

        ground.Reset(mapConfig.pathID);
        ShowToySceneDoor(ground);
    }

    /// <summary>
    /// Activates the map immediately. After one second of scaled time, it shows coins and sends
    /// EnableStartPoint, which with SendMessage's default options reports an error if nothing on
    /// the map handles it.
    /// </summary>
    public IEnumerator InitMapComponent(GameObject map)
    {
        map.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        ObjectUtil t = map.GetComponent<ObjectUtil>();
        if (t != null)
        {
            t.ShowCoins();
        }
        map.SendMessage("EnableStartPoint");
    }

    /// <summary>
    /// Shifts the config slots and clears nextMapConfig, then picks a map in priority order: guide,
    /// rope tutorial, swim tutorial, boss scene, pending transition, then boss start or a normal
    /// map.
    /// </summary>
    private GameObject GetNextMap()
    {
        preMapConfig = curMapConfig;
        curMapConfig = nextMapConfig;
        nextMapConfig = null;

        GameObject map;
        if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide())
        {
            map = AssetManager.self.GetGuideMap();
        }
        else if(isRopeTutorial)
        {
            map = AssetManager.self.GetRopeMap();
        }
        else if(isSwimTutorial)
        {
            map = AssetManager.self.GetSwimMap();
        }
        else if (isInbossScene)
        {
            map = AssetManager.self.GetBossMap(mapRandom.SceneID);
            if(map == null) map = AssetManager.self.GetNormalMap();
            themeMapCount++;
        }
        else if (isShowTranslate)
        {
            // Maps scene and theme to a transition kind: scene 1 gives 1; scene 2 gives 2 for
            // theme 3 and 3 for theme 4, otherwise 0; scene 3 gives 4; scene 4 gives 5.
            totalMapCount = 0;
            isShowTranslate = false;
            int sceneType = 0;
            if (mapRandom.SceneID == 1) sceneType = 1;
            if (mapRandom.SceneID == 2)
            {
                if (themeId == 3)
                {
                    sceneType = 2;
                }
                else if (themeId == 4)
                {
                    sceneType = 3;
                }
            }
            else if (mapRandom.SceneID == 3) sceneType = 4;
            else if (mapRandom.SceneID == 4) sceneType = 5;
            map = AssetManager.self.GetTransitionMap(sceneType,GetNextTheme());
            mapRandom.SetMapContentToFirst(themeId);
            // For themes 3 and 4, the stored fly counter rises by one per transition until it
            // reaches 2.
            if((themeId == 3 || themeId == 4) && PlayFlyTimer < 2)PlayFlyTimer += 1;
        }
        else
        {
            // A boss start map is served only in scene 1, once the scene's sequence is finished,
            // with the boss not yet defeated and a non-Qiang role.
            if (mapRandom.IsSceneMapFinished()
                && !PlayerControl.self.isDefeatBoss
                && mapRandom.SceneID == 1 && !PlayerControl.self.IsRoleQiang())
            {
                map = AssetManager.self.GetBossStartMap(mapRandom.SceneID);
                BossManager.self.StartBoss(BossState.EnterScene);
            }
            else
            {
                totalMapCount++;
                map = AssetManager.self.GetNormalMap();
            }

            normalMapCount++;
            themeMapCount++;
        }
        // Any path that yields no map falls back to a random normal map with ID 1 to 9 of the
        // current scene, since the integer Random.Range excludes 10. Its config is cleared.
        if(map == null)
        {
            nextMapConfig = null;
            map = AssetManager.self.GetNormalMapById(mapRandom.SceneID, UnityEngine.Random.Range(1, 10));
        }
        return map;
    }

    private void EnterBossMode()
    {

    }

    /// <summary>
    /// 销毁资产池中的各个全景地图
    /// </summary>
    public void DestroyAll()
    {

        // In the world cup scene, only the world cup road is destroyed and the map chain is left
        // as it is. Otherwise all six slots, including the saved world cup snapshot, are recycled
        // and the sequence is reset.
        if(isWorldCupScene)
        {
            Destroy(AssetManager.self.worldCupRoad);
            AssetManager.self.worldCupRoad = null;
        }
        else
        {
            DestroyMap(preMap);
            DestroyMap(curMap);
            DestroyMap(nextMap);
            DestroyMap(tmpPreMap);
            DestroyMap(tmpCurMap);
            DestroyMap(tmpNextMap);
            mapRandom.ResetMapRandom();
            totalMapCount = 0;
            preMap = curMap = nextMap = null;
            tmpPreMap = tmpCurMap = tmpNextMap = null;
        }
        if (PriviVelManager.getInstance().mInf != null)
        {
            PriviVelManager.getInstance().mInf.GuideUIHide();
        }
        
    }

    /// <summary>
    /// Ground pieces are only flagged old, and GetMoveDirectionByGround then ignores them. Other
    /// pieces must carry a MapNode: they hide builds and obstacles, are deactivated and go back to
    /// the AssetManager pool.
    /// </summary>
    public void DestroyMap(GameObject map)
    {
        if(map != null)
        {
            Ground ground = map.GetComponent<Ground>();
            if (ground != null)
            {
                ground.SetOldFlag(true);
            }
            else
            {
                BuildGroup buildGroup = map.GetComponent<BuildGroup>();
                if (buildGroup != null) buildGroup.HideBuilds();
                map.GetComponent<MapNode>().HideObstacles();
                map.SetActive(false);
                AssetManager.self.addObject(map);
            }
        }
        map = null;
        // Every call schedules its own GC.Collect one second later, so recycling three maps queues
        // three collections.
        Invoke("DelayToGC",1.0f);
    }
    private void DelayToGC()
    {
        GC.Collect();
    }

    private IEnumerator DestroyMapDelay(GameObject map)
    {
        yield return new WaitForSeconds(1.0f);
        AssetManager.self.addObject(map);
        map = null;
    }

    public void CheckNextMapForFly()
    {
        // Requires nextMap to be set. A MapNode with ID above 3 is recycled and replaced by map 0
        // of the current scene, attached at the main exit.
        MapNode node = nextMap.GetComponent<MapNode>();
        if (node != null && node.ID > 3)
        {
            DestroyMap(nextMap);
            nextMap = AssetManager.self.GetNormalMapById(mapRandom.SceneID,0);
            AddMapAtMap(curMap, nextMap);
        }
    }

    public GameObject GetKickItem()
    {
        return (GameObject)Instantiate(KickItems[UnityEngine.Random.Range(0, KickItems.Length)]);
    }

    public void ShowTranslateMap()
    {
        isShowTranslate = true;
    }

    /// <summary>
    /// Shared result object. Every query fills and returns this same instance, so callers see it
    /// change on the next query.
    /// </summary>
    TrackInfo trackInfo = new TrackInfo();

    /// <summary>
    /// Searches curGround first, then its next Ground, then its previous one. If there is no
    /// curGround, the last result is returned unchanged.
    /// </summary>
    public TrackInfo GetMoveDirection(Vector3 position,bool changeCurGround = true)
    {
        Ground.serchNum = 0;
        if (curGround != null && curGround.MoveDirection(position,ref trackInfo,changeCurGround)) return trackInfo;
        if (curGround == null) return trackInfo;
        if (curGround.nextGround)
            if (GetMoveDirectionByGround(position, curGround.nextGround, changeCurGround)) return trackInfo;
        if (curGround.preGround)
            if (GetMoveDirectionByGround(position, curGround.preGround, changeCurGround)) return trackInfo;
        return trackInfo;
    }

    public TrackInfo GetLastTrackInfo()
    {
        return trackInfo;
    }

    /// <summary>
    /// Succeeds only for a Ground that is not flagged old and that the position is over. When the
    /// player is at the start position or not shifting lanes, the track ID is re-synced to the
    /// player.
    /// </summary>
    public bool GetMoveDirectionByGround(Vector3 position,Ground ground,bool changeCurGround = true)
    {
        if (ground != null && !ground.isOld && InGround(ground,position))
        {
            if (ground.MoveDirection(position,ref trackInfo,changeCurGround))
            {
                ChangeCurGround(ground,changeCurGround);
                if(ground.isStartPos || !PlayerControl.self.IsActionShift())ground.ResetTrackID(PlayerControl.self.tr.position, trackInfo);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stepping onto either neighbour advances the chain under a fresh name. After that, curGround
    /// is the piece just entered.
    /// </summary>
    private void ChangeCurGround(Ground ground,bool changeCurGround)
    {
        if (changeCurGround)
        {
            ChangeMap("_" + Time.time);
            if (curGround != null)
            {
                HowinLog.Log("进入新路段：" + curGround.name);
                if (curGround.trackNodes.Length > 1)
                {
                    RaycastHit hit;
                    // Casts 10 units down from 1 unit above the player against the Ground layer.
                    // The collider it hits picks the path to reset to, when the piece has more
                    // than one track.
                    if (Physics.Raycast(PlayerControl.self.tr.position + PlayerControl.self.tr.up,
                    -PlayerControl.self.tr.up, out hit, 10, 1 << LayerMask.NameToLayer("Ground")))
                    {
                        curGround.Reset(PlayerControl.self.GetPathId(hit.collider));
                    }
                }
                ChangeCharaterState(0);
                PlayerControl.self.mapStartPoint = curGround.DefaultStartPoint.position;
            }
        }
    }

    /// <summary>
    /// GetSplineNodesInfo returns null or a first and last node index. For example, [3,7] copies
    /// nodes 3 to 7 (five nodes) from track roadID-1, since roadID is 1-based, sets startIndex to 3
    /// and switches to lead-line mode.
    /// </summary>
    public void ChangeCharaterState(int waypointIndex)
    {
        int[] leadlines = curGround.GetSplineNodesInfo(waypointIndex);
        if (leadlines == null)
        {
            PlayerControl.self.OnCharacterStateChange(CharacterState.新版道路普通模式);
        }
        else
        {
            spline = curGround.GetComponent<Spline>();
            spline.nodes = new Transform[leadlines[1] - leadlines[0] + 1];
            spline.startIndex = leadlines[0];
            Array.Copy(curGround.trackNodes[curGround.roadID - 1].nodes, leadlines[0], spline.nodes, 0, spline.nodes.Length);
            PlayerControl.self.OnCharacterStateChange(CharacterState.新版道路引导线模式);
        }
    }

    /// <summary>
    /// Like ChangeCharaterState, but it never switches back to normal mode, and it returns when
    /// there is no current Ground.
    /// </summary>
    public void CheckSplineState(int waypointIndex)
    {
        if (curGround == null) return;
        int[] leadlines = curGround.GetSplineNodesInfo(waypointIndex);
        if (leadlines != null)
        {
            spline = curGround.GetComponent<Spline>();
            spline.nodes = new Transform[leadlines[1] - leadlines[0] + 1];
            spline.startIndex = leadlines[0];
            Array.Copy(curGround.trackNodes[curGround.roadID - 1].nodes, leadlines[0], spline.nodes, 0, spline.nodes.Length);
            PlayerControl.self.OnCharacterStateChange(CharacterState.新版道路引导线模式);
        }
    }

    public void ChangeCurGroundFromSpline()
    {
        // Looks two waypoints ahead. For example, index 5 with 10 track nodes checks waypoint 7,
        // while index 8 (10 is not below 10) or a negative index switches to normal mode.
        int index = curGround.GetWaypointIndex(PlayerControl.self.tr.position);
        if (index >= 0 && index + 2 < curGround.trackNode.Length)
        {
            ChangeCharaterState(index + 2);
        }
        else
        {
            PlayerControl.self.OnCharacterStateChange(CharacterState.新版道路普通模式);
        }
    }

    public bool InGround(Ground ground,Vector3 pos)
    {
        GameObject groundObj = ground.gameObject;
        RaycastHit h;
        int roadMask = 1 << LayerMask.NameToLayer("Ground");
        // Casts from 10 units above pos straight down for 100 units. It returns true when any
        // collider on the Ground layer lies within that span.
        if (Physics.Raycast(pos + Vector3.up * 10, -Vector3.up, 100, roadMask))
        {
            return true;
        }
        return false;
    }

    public int PlayEndlessTimer
    {
        get
        {
            // Stored tutorial stage. The default is 0 when PriviVelManager has info and 1
            // otherwise. EndRopeTutorial and EndTutorial raise it to 2 and 3.
            int varTimer = PriviVelManager.getInstance().mInf != null ? 0 : 1;
            return PlayerUtils.GetInt("PlayEndlessTimer", varTimer);
        }
        set { PlayerUtils.Save("PlayEndlessTimer", value); }
    }

    public bool IsWorldCupTutorial
    {
        // Defaults to 1, so the tutorial counts as pending until WorldCupTutorialEnd stores 0.
        get { return PlayerPrefs.GetInt("WorldCupTutorial", 1) == 1; }
        set { PlayerPrefs.SetInt("WorldCupTutorial", value ? 1 : 0); }
    }

    public bool IsShootGoalTutorial
    {
        get { return PlayerPrefs.GetInt("ShootGoalTutorial", 1) == 1; }
        set { PlayerPrefs.SetInt("ShootGoalTutorial", value ? 1 : 0); }
    }

    public int PlayFlyTimer
    {
        get { return playFlyTimer; }
        // Every assignment is saved at once through PlayerUtils.
        set
        {
            playFlyTimer = value;
            PlayerUtils.Save("PlayFlyTimer", playFlyTimer);
        }
    }
}
