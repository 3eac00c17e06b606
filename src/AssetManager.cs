/*
 * Keeps a single manager that preloads road segments into per-theme pools, pools coins, and
 * instantiates prop prefabs on request. Awake indexes MapList by theme and creates the pools.
 * OnEnable then starts the coin pool and LoadSceneAsset. LoadSceneAsset merges the map
 * requirements, preloads every road, waits until both the road loader and SpawnManager have
 * cleared their loading flags, and then starts the game or hands off to mInf. Road requests go
 * through getObject, which takes a pooled copy first and otherwise builds a new one. On a theme
 * change, RemoveAndLoadMapAsset destroys the old pools and loads the new theme's roads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other classes reach the pools through it, so it is null until an
    /// AssetManager has woken.
    /// </summary>
    public static AssetManager self;
    public GameObject[] MapList;
    public GameObject[] GuideMapList;
    public GameObject[] ropeRoadList;
    public GameObject[] swimRoadList;
    public GameObject[] BossMapList;
    /// <summary>
    /// Boss roads built on demand by getObject are tracked here instead of going back into
    /// dicArrys, and RemoveAndLoadMapAsset destroys them on each theme change.
    /// </summary>
    private List<GameObject> bossRoadPool; //发生错误后需要清除这些Boss关
    public GameObject[] TranslateMapList;
    public GameObject[] SceneTranslateList; //场景转换路面，调试用
    public GameObject PropCoin;
    public GameObject puzzlePrefab;
    public GameObject jewelPrefab;
    public GameObject moonCakePrefab;
    public GameObject pineapplePrefab;  //道具
    public GameObject bananaPrefab;
    public GameObject lollipopPrefab;
    public GameObject pineapplePrefabNew;   //nba道具
    public GameObject strawberryPrefabNew;
    public GameObject orangePrefabNew;
    public GameObject redEnvelope;  //龙舟游戏道具   
    public GameObject stoneAudio;   //武装泅渡音效
    public GameObject worldCupRoadPrefab;
    public GameObject shoesPrefab; //运球道具鞋子

    public bool isShowStartScene = true;
    public bool isShowRoadName = false;

    /// <summary>
    /// Ends as the highest 1-based theme that has at least one looping road.
    /// </summary>
    private int countThemes = 0;
    /// <summary>
    /// Per theme, the number of MapList roads with transitionType 0. GetMaxSubID returns it, so
    /// random map ids range over looping roads only.
    /// </summary>
    private int[] countInTheme = new int[6];
    /// <summary>
    /// Per theme, the number of MapList roads whose transitionType is not 0.
    /// </summary>
    private int[] circleInTheme = new int[6];
    /// <summary>
    /// MapList index of each theme's road with ID 1; GetMap adds the map id to it. All of these
    /// arrays have 6 slots, so every MapNode.ThemeID must be 1 to 6.
    /// </summary>
    private int[] indexStart = new int[6];
    /// <summary>
    /// MapList index of the first transition road of each theme; 0 is read as not yet set.
    /// </summary>
    private int[] indexTransition = new int[6];
    public int curMapId = 0;
    public int startThemeId = 1; //用于调试

    /// <summary>
    /// Curve road names keyed by theme number as a string. Awake only creates the keys "1" to "3",
    /// so a curve road in theme 4 to 6 throws KeyNotFoundException there.
    /// </summary>
    private Dictionary<string, List<string>> curveRoadNames;

    /// <summary>
    /// Both flags start true. LoadSceneAsset polls them until both are false, and IsLoadingComplete
    /// reports the same condition.
    /// </summary>
    private bool SpawnManagerLoading = true;
    private bool isRoadLoading = true;

    //自动加载金币个数
    public int PreLoadCoinNum = 200;
    private int[] ids = { 0, 7, 1 };
    private int tencentDebugMapId = 0;

    //新手教学地图
    public int guideMapId = 0;
    public int ropeMapId = 0;
    public int swimMapId = 0;

    /// <summary>
    /// Maps scene/theme id to map id to a LoadMapInfo, whose num is how many copies to pool. The
    /// field is kept after loading because RemoveAndLoadMapAsset walks it to destroy the previous
    /// set.
    /// </summary>
    private Dictionary<int, Dictionary<int, LoadMapInfo>> sceneLoadMaps;

    void Awake()
    {
        self = this;

        int i = 0;

        curveRoadNames = new Dictionary<string, List<string>>();
        for (i = 1; i <= 3; i++)
        {
            List<string> list = new List<string>();
            curveRoadNames.Add(i.ToString(), list);
        }

        // Prefabs without a MapNode are skipped and counted nowhere.
        for (i = 0; i < MapList.Length; i++)
        {
            MapNode mapnode = MapList[i].GetComponent<MapNode>();

            if (mapnode == null)
            {
                continue;
            }

            // GetMap counts forward from this index, so a theme's roads are expected to sit
            // contiguously in MapList after its ID 1 road.
            if (mapnode.ID == 1)
            {
                //起始地面
                indexStart[mapnode.ThemeID - 1] = i;
            }

            // The zero check keeps only the first transition road found for each theme.
            if (mapnode.transitionType != 0 && indexTransition[mapnode.ThemeID - 1] == 0)
            {
                //过场地面
                indexTransition[mapnode.ThemeID - 1] = i;
                print("indexTransition:" + indexTransition[mapnode.ThemeID - 1]);
            }

            if (mapnode.isCurve)
            {
                curveRoadNames[mapnode.ThemeID.ToString()].Add(MapList[i].name);
            }

            if (mapnode.transitionType == 0)
            {
                //循环地面
                countInTheme[mapnode.ThemeID - 1]++;
            }
            else
            {
                circleInTheme[mapnode.ThemeID - 1]++;
            }
        }

        // Example: counts {3,0,2,0,0,0} give countThemes 3, because the last nonzero slot wins.
        for (i = 0; i < countInTheme.Length; i++)
        {
            if (countInTheme[i] != 0)
                countThemes = i + 1;
        }

        dics = new Dictionary<string, List<GameObject>>();

        // One pool dictionary per theme. addObject and getObject choose the slot from the number
        // after the first underscore in a road's name.
        dicArrys = new Dictionary<string, List<GameObject>>[6];
        for (i = 0; i < 6; i++) dicArrys[i] = new Dictionary<string, List<GameObject>>();

        bossRoadPool = new List<GameObject>();

        initLocation = Vector3.one * 1000;

        // Cached parent transform for pooled roads.
        trans = transform;
    }

    /// <summary>
    /// OnEnable runs each time the component is enabled, so re-enabling it starts a new coin pool
    /// and another load.
    /// </summary>
    void OnEnable()
    {
        if (LoadingUI.instance)
            LoadingUI.instance.StartLoadImages(OnLoadImageSucess);
        else
            OnLoadImageSucess();
    }

    void OnLoadImageSucess()
    {
        //初始化金币
        StartCoroutine(InitCoin());
        // Starting it by name lets StopCoroutine("LoadSceneAsset") stop it.
        StartCoroutine("LoadSceneAsset");
    }

    IEnumerator LoadSceneAsset()
    {
        if (LoadingUI.instance)
            LoadingUI.instance.SetProgressValue(0.30f);

        sceneLoadMaps = new Dictionary<int, Dictionary<int, LoadMapInfo>>();

        // High quality pools the maps of every scene up front. Low quality pools only the current
        // scene, and RemoveAndLoadMapAsset swaps the pools on each theme change.
        if (!QualityManager.isLow)
        {
            MapManager.Instance.mapRandom.GetAllMapID(sceneLoadMaps, null);
        }
        else
        {
            MapManager.Instance.mapRandom.GetCurrentSceneMapID(sceneLoadMaps);
        }

        // Merge rule: a map missing from sceneLoadMaps is added; a map already present keeps the
        // larger num. Example: an existing [2][5].num of 1 and an extra num of 3 leave 3. A theme
        // missing entirely is added with its whole inner dictionary.
        if (MapManager.Instance.hitBallMapRandom)
        {
            Dictionary<int, Dictionary<int, LoadMapInfo>> extraMaps = new Dictionary<int, Dictionary<int, LoadMapInfo>>();
            MapManager.Instance.hitBallMapRandom.GetAllMapID(extraMaps, null);
            foreach (int theme in extraMaps.Keys)
            {
                var themeId = theme;
                if (sceneLoadMaps.ContainsKey(themeId))
                {
                    foreach (int mapid in extraMaps[themeId].Keys)
                    {
                        var mapId = mapid;
                        if (sceneLoadMaps[themeId].ContainsKey(mapId))
                        {
                            if (extraMaps[themeId][mapId].num > sceneLoadMaps[themeId][mapId].num)
                            {
                                sceneLoadMaps[themeId][mapId] = extraMaps[themeId][mapId];
                            }
                        }
                        else
                        {
                            sceneLoadMaps[themeId].Add(mapId, extraMaps[themeId][mapId]);
                        }
                    }
                }
                else
                {
                    sceneLoadMaps.Add(themeId, extraMaps[themeId]);
                }
            }
        }

        // Same merge as above, for the dribble map set.
        if (MapManager.Instance.dribbleMapRandom)
        {
            Dictionary<int, Dictionary<int, LoadMapInfo>> extraMaps = new Dictionary<int, Dictionary<int, LoadMapInfo>>();
            MapManager.Instance.dribbleMapRandom.GetAllMapID(extraMaps, null);
            foreach (int theme in extraMaps.Keys)
            {
                var themeId = theme;
                if (sceneLoadMaps.ContainsKey(themeId))
                {
                    foreach (int mapid in extraMaps[themeId].Keys)
                    {
                        var mapId = mapid;
                        if (sceneLoadMaps[themeId].ContainsKey(mapId))
                        {
                            if (extraMaps[themeId][mapId].num > sceneLoadMaps[themeId][mapId].num)
                            {
                                sceneLoadMaps[themeId][mapId] = extraMaps[themeId][mapId];
                            }
                        }
                        else
                        {
                            sceneLoadMaps[themeId].Add(mapId, extraMaps[themeId][mapId]);
                        }
                    }
                }
                else
                {
                    sceneLoadMaps.Add(themeId, extraMaps[themeId]);
                }
            }
        }

        // Runs alongside this coroutine and clears isRoadLoading when done, moving progress from
        // 0.30 toward 0.75.
        StartCoroutine(PreloadingAllRoads(sceneLoadMaps));

        yield return null;

        //游戏在运行时，天气经常发生变化, 造成SpawnManger对象有时存在，有时没有。
        if(SpawnManager.Instance != null){
            //更改成异步加载，加载完成后在回调函数中调用下面函数
            SpawnManager.Instance.Init(OnSpawnManagerLoaded);
        }
        else
        {
            OnSpawnManagerLoaded();
        }

        // Resumes only once both the road preload and SpawnManager have reported completion.
        while (SpawnManagerLoading || isRoadLoading)
        {
            yield return 0;
        }

        if (LoadingUI.instance)
            LoadingUI.instance.SetProgressValue(0.95f);

        // Guide roads are pooled only in guide mode, one per frame.
        if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide())
        {
            for (int i = 0; i < GuideMapList.Length; i++)
            {
                var road = GameObject.Instantiate(GuideMapList[i]) as GameObject;
                addObject(road);
                yield return null;
            }
        }
        // Progress moves from 0.95 in equal steps. Example: 4 transition roads give 0.95, 0.9625,
        // 0.975 and 0.9875.
        for (int i = 0; i < TranslateMapList.Length; i++)
        {
            var road = GameObject.Instantiate(TranslateMapList[i]) as GameObject;
            addObject(road);
            yield return null;
            if (LoadingUI.instance)
                LoadingUI.instance.SetProgressValue(0.95f + 0.05f * i / TranslateMapList.Length);
        }

        // With an mInf present, the game start is handed to it; otherwise the map, camera and
        // player are initialised and the state is set to Running here.
        if (PriviVelManager.getInstance().mInf != null)
        {
            PriviVelManager.getInstance().mInf.LoadSceneAsset();
        }

        else
        {
            MapManager.Instance.Init();
            CameraFollow.self.Init();
            PlayerControl.self.StartGame();
            Master.gameState = GameState.Running;
        }

        // Runs after all pooling, freeing the assets and memory used while building roads.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Same pooling as PreloadingAllRoads, but each scene's roads are read from the bundle file
    /// Map/road{sceneID} under streamingAssets.
    /// </summary>
    IEnumerator LoadMapBunldes(Dictionary<int, Dictionary<int, LoadMapInfo>> sceneLoadMaps)
    {
        // maxCnt counts distinct map ids, not copies, so progress advances once per road type
        // whatever its num.
        int maxCnt = 0;
        foreach (int sceneID in sceneLoadMaps.Keys)
        {
            maxCnt += sceneLoadMaps[sceneID].Keys.Count;
        }

        int roadCnt = 0;
        foreach (int sceneID in sceneLoadMaps.Keys)
        {
            AssetBundle bundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/Map/road" + sceneID);
            foreach (int mapID in sceneLoadMaps[sceneID].Keys)
            {
                var roadSystemObj = GetRoadSystemObj(bundle, sceneID, "Road_" + sceneID + "_" + mapID);

                if (roadSystemObj != null)
                {
                    var num = sceneLoadMaps[sceneID][mapID].num;
                    // The first copy is the object GetRoadSystemObj already built. Further copies
                    // are cloned, except in Bullet scenes, where each copy is rebuilt from segment
                    // data. Example: num 3 gives the loaded road plus two more.
                    for (int idx = 1; idx <= num; idx++)
                    {
                        if (idx == 1)
                            addObject(roadSystemObj);
                        else
                        {
                            if (sceneID == (int)CoreUtilities.SceneType.Bullet) {
                                addObject(GetRoadSystemObj(bundle, sceneID, "Road_" + sceneID + "_" + mapID));
                            } else {
                                addObject(GameObject.Instantiate(roadSystemObj));
                            }
                        }
                    }
                }
                else
                {
                    HowinLog.Error("Scene" + sceneID + "/Road_" + sceneID + "_" + mapID + " 不存在！");
                }
                roadCnt++;

                // Yields a frame and updates progress after every third road type. Example:
                // roadCnt 6 of maxCnt 12 gives 0.30 + 0.45 * 6 / 12 = 0.525.
                if (roadCnt % 3 == 0)
                {
                    if (LoadingUI.instance && LoadingUI.instance.isActiveAndEnabled)
                        LoadingUI.instance.SetProgressValue(0.30f + 0.45f * roadCnt / maxCnt);
                    yield return 0;
                }
            }
            // Unload(false) frees the bundle but keeps the objects already created from it.
            bundle.Unload(false);
        }

        isRoadLoading = false;
    }

    /// <summary>
    /// Builds num copies of every road in sceneLoadMaps from Resources, pools them through
    /// addObject, and clears isRoadLoading at the end. Missing roads are logged and still counted
    /// toward progress.
    /// </summary>
    IEnumerator PreloadingAllRoads(Dictionary<int, Dictionary<int, LoadMapInfo>> sceneLoadMaps)
    {
        int maxCnt = 0;
        foreach (int sceneID in sceneLoadMaps.Keys)
        {
            maxCnt += sceneLoadMaps[sceneID].Keys.Count;
        }

        int roadCnt = 0;
        foreach (int sceneID in sceneLoadMaps.Keys)
        {
            var mapID_num = sceneLoadMaps[sceneID];

            foreach (int mapID in mapID_num.Keys)
            {
                var roadSystemObj = GetRoadSystemObj(sceneID, "Road_" + sceneID + "_" + mapID);

                if (roadSystemObj != null)
                {
                    var num = mapID_num[mapID].num;
                    for (int idx = 1; idx <= num; idx++)
                    {
                        if (idx == 1)
                            addObject(roadSystemObj);
                        else
                        {
                            if (sceneID == (int)CoreUtilities.SceneType.Bullet) {
                                addObject(GetRoadSystemObj(sceneID, "Road_" + sceneID + "_" + mapID));
                            } else {
                                addObject(GameObject.Instantiate(roadSystemObj));
                            }
                        }
                    }
                }
                else
                {
                    HowinLog.Error("Scene" + sceneID + "/Road_" + sceneID + "_" + mapID + " 不存在！");
                }
                roadCnt++;

                if (roadCnt % 3 == 0)
                {
                    if (LoadingUI.instance && LoadingUI.instance.isActiveAndEnabled)
                        LoadingUI.instance.SetProgressValue(0.30f + 0.45f * roadCnt / maxCnt);
                    yield return 0;
                }
            }
        }

        isRoadLoading = false;
    }

    void OnSpawnManagerLoaded()
    {
        SpawnManagerLoading = false;
    }

    public bool IsLoadingComplete()
    {
        return !SpawnManagerLoading && !isRoadLoading;
    }



    /// <summary>
    /// Parking position, set to (1000,1000,1000) in Awake, where inactive pooled objects wait.
    /// </summary>
    private Vector3 initLocation;
    /// <summary>
    /// Instantiates and pools the guide roads, then the boss roads, then InstantiateNum copies of
    /// each MapList road at initLocation. It waits a frame before pooling each copy and finally
    /// asks mInf to show the main UI.
    /// </summary>
    IEnumerator initObjects()
    {
        for(int i=0; i<GuideMapList.Length; i++)
        {
            MapNode node = GuideMapList[i].GetComponent<MapNode>();
            GameObject obj = Instantiate(GuideMapList[i], initLocation, Quaternion.identity) as GameObject;
            yield return null;
            addObject(obj);
        }

        for(int i=0; i<BossMapList.Length; i++)
        {
            MapNode node = BossMapList[i].GetComponent<MapNode>();
            GameObject obj = Instantiate(BossMapList[i], initLocation, Quaternion.identity) as GameObject;
            yield return null;
            addObject(obj);
        }

        int roadNum = MapList.Length;
        int tinum = 0;
        for (int i = 0; i < roadNum; i++)
        {
            MapNode node = MapList[i].GetComponent<MapNode>();
            tinum = InstantiateNum(node);
            for (int j = 0; j < tinum; j++)
            {
                GameObject obj = Instantiate(MapList[i], initLocation, Quaternion.identity) as GameObject;
                yield return null;
                addObject(obj);
            }
            
            yield return null;
        }

        if (PriviVelManager.getInstance().mInf != null)
            PriviVelManager.getInstance().mInf.ShowMainUI();

        yield return 0;
    }

    /// <summary>
    /// Returns 1 for every node.
    /// </summary>
    private int InstantiateNum(MapNode mapnode)
    {
        int num = 1;
        return num;
    }

    /// <summary>
    /// coinList holds inactive coins waiting for reuse. CoinsTR is the "Coins" object under this
    /// manager that parents them.
    /// </summary>
    private List<GameObject> coinList;
    private GameObject CoinsTR;

    //初始化金币
    IEnumerator InitCoin()
    {
        CoinsTR = new GameObject("Coins");
        CoinsTR.transform.parent = transform;

        coinList = new List<GameObject>();
        for (int i = 0; i < PreLoadCoinNum; i++)
        {
            GameObject coin = Instantiate (PropCoin,initLocation,Quaternion.identity) as GameObject;
            PutbackCoin(coin);
            if (i%30==0) yield return null;
        }
    }

    /// <summary>
    /// Resets the clone name, hides and parks the coin, and appends it to the pool. It does not
    /// check for duplicates, so a coin put back twice is handed out twice.
    /// </summary>
    public void PutbackCoin(GameObject coin)
    {
        coin.name = "coin";
        coin.SetActive(false);
        coin.transform.position = initLocation;
        if (CoinsTR != null)coin.transform.parent = CoinsTR.transform;
        coinList.Add(coin);
    }

    /// <summary>
    /// Takes coins from the front of the pool and reactivates them. When the pool is empty or its
    /// head has been destroyed, it instantiates a fresh coin, which is left active and parented
    /// under Coins.
    /// </summary>
    public GameObject GetCoin()
    {
        GameObject coin;
        if (coinList.Count > 0 && coinList[0])
        {
            coin = coinList[0];
            coinList.RemoveAt(0);
            coin.SetActive(true);
        }
        else
        {
            coin = Instantiate(PropCoin) as GameObject;
            if (CoinsTR != null)coin.transform.parent = CoinsTR.transform;
        }
        return coin;
    }

    private GameObject[] Coins;
    private bool[] CoinUsed;
    public Dictionary<string, List<GameObject>> dics;
    /// <summary>
    /// Per-theme road pools, keyed by road name with lists of inactive copies.
    /// </summary>
    public Dictionary<string, List<GameObject>>[] dicArrys;

    /// <summary>
    /// Scratch list shared by addObject and getObject for TryGetValue results.
    /// </summary>
    private List<GameObject> tmpList;
    /// <summary>
    /// Pools a road by name. The name is trimmed at "(", and the theme comes from its second
    /// underscore field. Example: "Road_2_5(Clone)" becomes "Road_2_5" and goes into
    /// dicArrys[1]["Road_2_5"]. A name without an underscore leaves the object hidden and parked
    /// but unpooled. A non-numeric second field, or one outside 1 to 6, throws.
    /// </summary>
    public void addObject(GameObject _obj)
    {
        if(_obj.name == "startScene")
            Destroy(_obj);
        
        _obj.SetActive(false);
        _obj.transform.position = initLocation;

        //有的时候对象名会含有括号，和以前的对象池不兼容，所以把括号去掉
        if(_obj.name.IndexOf("(") > 0)
        {
            _obj.name = _obj.name.Substring(0, _obj.name.IndexOf("("));
        }

        string str = _obj.name;
        string[] strs = str.Split('_');
        if (strs.Length == 1)
            return;
        int themeId = int.Parse(strs[1]);
        // Pooled roads are parented under this manager. getObject clears the parent again when it
        // hands them out.
        _obj.transform.parent = trans;
        if (dicArrys[themeId - 1].TryGetValue(str, out tmpList))
        {
            if (tmpList.Contains(_obj))
            {
                Destroy(_obj);
                print(_obj+ "already exist");
            }
            else
            {
                tmpList.Add(_obj);
            }
        }
        else
        {
            tmpList = new List<GameObject>();
            tmpList.Add(_obj);
            dicArrys[themeId - 1].Add(str, tmpList);
        }
    }

    private Transform trans;
    /// <summary>
    /// Looks a road up in this order: the theme pool (first in, first out), then a new instance of
    /// the BossMapList prefab with exactly that name, then a new SceneTranslateList instance, then
    /// a fresh build by GetRoadSystemObj. Each returned road is active. A destroyed pool entry is
    /// dropped and the search goes on. The tag needs an integer after its first underscore, like
    /// the names in addObject. Callers return roads with addObject.
    /// </summary>
    public GameObject getObject(string _tag)
    {
        GameObject obj = null;
        int themeId = int.Parse(_tag.Split('_')[1]);
        if (dicArrys != null && dicArrys[themeId - 1].TryGetValue(_tag, out tmpList))
        {
            if (tmpList != null && tmpList.Count > 0)
            {
                obj = tmpList[0];
                tmpList.RemoveAt(0);
                if (obj)
                {
                    obj.transform.parent = null;
                    obj.SetActive(true);
                    return obj;
                }
            }
        }

        for (int i = 0, len = BossMapList.Length; i < len; i++)
        {
            if (BossMapList[i] == null)
                continue;

            if (BossMapList[i].name == _tag)
            {
                // Boss instances go to bossRoadPool so the next theme change can destroy them.
                obj = Instantiate(BossMapList[i], initLocation, Quaternion.identity) as GameObject;
                obj.SetActive(true);
                if (bossRoadPool != null)
                    bossRoadPool.Add(obj);
                return obj;
            }        
        }

        for (int i = 0, len = SceneTranslateList.Length; i < len; i++)
        {
            if (SceneTranslateList[i] == null)
                continue;

            if (SceneTranslateList[i].name == _tag)
            {
                obj = Instantiate(SceneTranslateList[i], initLocation, Quaternion.identity) as GameObject;
                obj.SetActive(true);
                return obj;
            }
        }

        // A road not pooled for this theme is built from Resources. The result is null when that
        // also fails.
        obj = GetRoadSystemObj(themeId, _tag);
        if (obj)
            obj.SetActive(true);

        // Only pool misses reach this unload; pool hits return earlier.
        Resources.UnloadUnusedAssets();

        if (obj != null)
            return obj;

        return null;
    }


    /// <summary>
    /// Example: indexStart[0] of 10 and id 2 return MapList[12]; id 0 gives the theme's start road.
    /// </summary>
    public GameObject GetMap(int type, int id)
    {
        int i = indexStart[type - 1] + id;
        return MapList[i];
    }

    public static int createIndex = 0, destroyIndex = 0;

    /// <summary>
    /// Matches the six slots of the per-theme arrays and dicArrys.
    /// </summary>
    public int GetMaxTheme()
    {
        return 6;
    }

    public int GetMaxSubID(int type)
    {
        return countInTheme[type - 1];
    }

    /// <summary>
    /// Range with int arguments excludes its maximum. Atheletics3 mode therefore draws 1 to 3, and
    /// other modes draw 1 to the theme's looping-road count. A count of 0 gives Range(1,1), which
    /// returns 1.
    /// </summary>
    public int GetNextMapId(int theme)
    {
        print("GetNextMapId:" + theme);
        int curNextMapId = 0;
        if(Master.gameMode == GameMode.Atheletics3){
            curNextMapId = UnityEngine.Random.Range(1, 4);
        }else{
            curNextMapId = UnityEngine.Random.Range(1,GetMaxSubID(theme) + 1);
        }
        return curNextMapId;
    }

    /// <summary>
    /// id holds the last chosen map id. isSceneMapFinished latches so that one scene transition
    /// road is handed out per finished scene.
    /// </summary>
    private int id = -1;
    private bool isSceneMapFinished = false;
    /// <summary>
    /// Atheletics3 mode on theme 3 picks a random map 1 to 3. Other modes follow mapRandom's
    /// sequence.
    /// </summary>
    public GameObject GetNormalMap()
    {
       int themeId = MapManager.Instance.themeId;

        //游乐地图只有3个地图, 但如果场景已加载, 需要补道路
        if (Master.gameMode == GameMode.Atheletics3 && themeId == 3)
        {
            id = UnityEngine.Random.Range(1, 4);
        }
        else
        {
            // The first call after mapRandom reports the scene finished returns the transition
            // road and sets startLoading. The next call clears the latch.
            if (!isSceneMapFinished && MapManager.Instance.mapRandom.IsSceneMapFinished())
            {
                SceneLoadManager.self.startLoading = true;
                isSceneMapFinished = true;
                return GetSceneTranslateMap(MapManager.Instance.mapRandom.SceneID);
            }
            isSceneMapFinished = false;

            // When no next map config is added, MapManager's nextMap is returned instead of a
            // pooled road.
            if (!MapManager.Instance.AddNextMapConfig(MapManager.Instance.mapRandom, true))
                return MapManager.Instance.nextMap;

            themeId = MapManager.Instance.nextMapConfig.sceneID;
            id = MapManager.Instance.nextMapConfig.mapID;
        }
        return getObject("Road_" + themeId + "_" + id);
    }

    public GameObject GetNormalMapById(int themeId, int id = 1)
    {
        return getObject("Road_" + themeId + "_" + id);
    }

    /// <summary>
    /// guideMapId counts the guide roads handed out. When it equals the list length, normal maps
    /// follow. The modulo keeps the index in range.
    /// </summary>
    public GameObject GetGuideMap()
    {
        if (guideMapId == GuideMapList.Length)
        {
            return GetNormalMap();
        }
        else
        {
            return getObject(GuideMapList[guideMapId++ % GuideMapList.Length].name);
        }
    }

    /// <summary>
    /// Same pattern as GetGuideMap. The counter stays at the list length, so every later call also
    /// calls EndRopeTutorial.
    /// </summary>
    public GameObject GetRopeMap()
    {
        if (ropeMapId == ropeRoadList.Length)
        {
            MapManager.Instance.EndRopeTutorial();
            return GetNormalMap();
        }
        else
        {
            return getObject(ropeRoadList[ropeMapId++ % ropeRoadList.Length].name);
        }
    }

    /// <summary>
    /// As in GetRopeMap; every call after the list runs out also calls EndSwimTutorial.
    /// </summary>
    public GameObject GetSwimMap()
    {
        if (swimMapId == swimRoadList.Length)
        {
            MapManager.Instance.EndSwimTutorial();
            return GetNormalMap();
        }
        else
        {
            return getObject(swimRoadList[swimMapId++ % swimRoadList.Length].name);
        }
    }

    /// <summary>
    /// Returns a random curve road of the theme. It returns null for themes outside 1 to 3 or
    /// themes with no curve roads.
    /// </summary>
    public GameObject GetCurveMap(int themeId)
    {
        List<string> roadNames;
        string key = themeId.ToString();
        curveRoadNames.TryGetValue(key, out roadNames);

        if (roadNames != null && roadNames.Count > 0)
        {
            string roadName = roadNames[UnityEngine.Random.Range(0, roadNames.Count)];
            return getObject(roadName);
        }

        return null;
    }

    /// <summary>
    /// BossMapList holds two entries per theme: the start road at (t-1)*2 and the boss road after
    /// it. Example: theme 2 gives 3 here and 2 in GetBossStartMap.
    /// </summary>
    public GameObject GetBossMap(int themeId)
    {
        return getObject(BossMapList[(themeId - 1) * 2 + 1].name);
    }

    public GameObject GetBossStartMap(int themeId)
    {
        return getObject(BossMapList[(themeId - 1) * 2].name);
    }

    /// <summary>
    /// Indexed by theme - 1. The returned road must carry a MapNode, which is flagged as a scene
    /// transition.
    /// </summary>
    public GameObject GetSceneTranslateMap(int themeId)
    {
        GameObject road = getObject(SceneTranslateList[themeId - 1].name);
        road.GetComponent<MapNode>().isSceneTranslate = true;
        return road;
    }

    /// <summary>
    /// Picks the transition road by the current type alone.
    /// </summary>
    public GameObject GetTransitionMap(int curType, int nextType)
    {
        return getObject(TranslateMapList[curType - 1].name);
    }

	[HowinInspectorLabel("主角ID(测试用)")]
	public int roleId = 1;
	[HowinInspectorLabel("主角血量(测试用)")]
	public int life = 5;//主角血量
	public GameObject CreatePuzzle()
	{
		GameObject obj = Instantiate (puzzlePrefab)as GameObject;
		return obj;
	}

    public GameObject createJewelObj() {
        return GameObject.Instantiate(jewelPrefab)as GameObject;
    }

    /// <summary>
    /// Destroys any road already present first, so at most one world cup road exists.
    /// </summary>
    public void CreateWorldCupRoad() {
        if(worldCupRoad) Destroy(worldCupRoad);
        worldCupRoad = GameObject.Instantiate(worldCupRoadPrefab) as GameObject;
        worldCupRoad.SetActive(true);
    }

    public void DestroyWorldCupRoad() {
        if(worldCupRoad) {
            Destroy(worldCupRoad);
            worldCupRoad = null;
        }
    }

	public GameObject createMoonCakeObj()
	{
		return GameObject.Instantiate (moonCakePrefab)as GameObject;
	}

	/// <summary>
	/// The Can and Is checks let callers skip the matching Create methods when no prefab is
	/// assigned.
	/// </summary>
	public bool CanCreateMoonCakeObj()
	{
		if(moonCakePrefab == null)
			return false;
		return true;
	}

    public GameObject createShoesObj() {
        return GameObject.Instantiate(shoesPrefab)as GameObject;
    }

    public bool CanCreateShoesObj() {
        return shoesPrefab != null;
    }

    public GameObject CreatePineappleObjNew() {
        return GameObject.Instantiate(pineapplePrefabNew)as GameObject;
    }

    public GameObject CreateStrawBerryNew() {
        return GameObject.Instantiate(strawberryPrefabNew)as GameObject;
    }

    public GameObject CreateOrangeObjNew() {
        return GameObject.Instantiate(orangePrefabNew)as GameObject;
    }

    public GameObject CreatePineappleObj()
    {
        return GameObject.Instantiate(pineapplePrefab) as GameObject;
    }

    public GameObject CreateBananaObj()
    {
        return GameObject.Instantiate(bananaPrefab) as GameObject;
    }

    public GameObject CreateLollipop()
    {
        return GameObject.Instantiate(lollipopPrefab) as GameObject;
    }

	[HowinInspectorLabel("雪人模型预支体")]
	public GameObject objSnowManPrefab;
	public bool IsCreateSnowMan()
	{
		return objSnowManPrefab != null;
	}

	public GameObject CreateSnowMan()
	{
		return GameObject.Instantiate (objSnowManPrefab)as GameObject;
	}

	[HideInInspector]
	public GameObject worldCupRoad;

	[HowinInspectorLabel("水壶模型预制体")]
	public GameObject objWaterPrefab;
	public bool IsCreateWater()
	{
		return objWaterPrefab != null;
	}
	
	public GameObject CreateWater()
	{
		return GameObject.Instantiate (objWaterPrefab)as GameObject;
	}

	[HowinInspectorLabel("化肥模型预制体")]
	public GameObject objFertilizePrefab;
	public bool IsCreateFertilize()
	{
		return objFertilizePrefab != null;
	}
	
	public GameObject CreateFertilize()
	{
		return GameObject.Instantiate (objFertilizePrefab)as GameObject;
	}

    public GameObject CreateRedEnvelope() {
        return GameObject.Instantiate (redEnvelope) as GameObject;
    }

    /// <summary>
    /// preThemeId is the theme whose pools RemoveAndLoadMapAsset clears; nextThemeId is the theme
    /// it loads.
    /// </summary>
    private bool isFirstLoad = true;
    private int preThemeId = 1;
    private int nextThemeId = 1;
    /// <summary>
    /// After Reset, the next RemoveAndLoadSceneMap ignores its _pre, and preThemeId stays the last
    /// loaded theme. Example: last next theme 3, Reset, then (1,4) unloads 3 and loads 4.
    /// </summary>
    public void Reset() {
        preThemeId = nextThemeId;
        isFirstLoad = true;
        isSceneMapFinished = false;
        SceneLoadManager.self.Reset();
    }

    public void RemoveAndLoadSceneMap(int _pre, int _next){
        if (isFirstLoad) isFirstLoad = false;
        else
            preThemeId = _pre;
        nextThemeId = _next;
        StartCoroutine("RemoveAndLoadMapAsset");
    }
    
    /// <summary>
    /// In low quality, it waits for SpawnManager to preload the next theme, then destroys the old
    /// theme's pooled roads unless that theme is Boot. In every quality it then destroys the
    /// tracked boss roads. In low quality it next pools the new theme's roads unless the new theme
    /// is Boot. It always ends with OnSceneMapLoaded.
    /// </summary>
    IEnumerator RemoveAndLoadMapAsset()
    {
        // Only the pool of the previous theme is searched. In low quality, a road of the old
        // sceneLoadMaps with no list there (another theme's, merged in from the extra map sets) is
        // skipped.
        var dicArry = dicArrys[preThemeId - 1];
        if (QualityManager.isLow)
        {
            yield return SpawnManager.Instance.LoadPreloadingData(nextThemeId);

            if (preThemeId != (int)CoreUtilities.SceneType.Boot) {
                foreach (int sceneID in sceneLoadMaps.Keys)
                {
                    var mapID_num = sceneLoadMaps[sceneID];

                    foreach (int mapID in mapID_num.Keys)
                    {
                        var roadName = "Road_" + sceneID + "_" + mapID;
                        List<GameObject> list;
                        if (!dicArry.TryGetValue(roadName, out list))
                            continue;
                        while (list.Count > 0)
                        {
                            GameObject roadObj = list[0];
                            list.RemoveAt(0);
                            Destroy(roadObj);
                            roadObj = null;

                            // A zero wait resumes next frame, spreading destruction across frames.
                            yield return new WaitForSeconds(0f);
                        }
                    }
                } 
            }
        }

        // Each destroyed boss road also sets startLoading. A null entry stops the loop.
        while (bossRoadPool.Count > 0)
        {
            GameObject roadObj = bossRoadPool[0];
            if (roadObj == null)
                break;
            bossRoadPool.RemoveAt(0);
            Destroy(roadObj);
            roadObj = null;

            SceneLoadManager.self.startLoading = true;

            yield return new WaitForSeconds(0f);
        }
        if (QualityManager.isLow)
        {
            if (nextThemeId != (int)CoreUtilities.SceneType.Boot)
            {
                // Replacing sceneLoadMaps makes the next theme change destroy this set. Yielding
                // the started coroutine waits until it finishes.
                sceneLoadMaps = MapManager.Instance.mapRandom.GetSceneMapID(nextThemeId);
                yield return StartCoroutine(PreloadingAllRoads(sceneLoadMaps));
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        SceneLoadManager.self.OnSceneMapLoaded();
    }

    /// <summary>
    /// Bullet scenes store a TextAsset of serialized Segment data. That data is built into a new
    /// object named after the road, with a child "model" at identity whose chunks come from the
    /// segment generators. Other scenes instantiate the prefab and rename it so the name matches
    /// its pool key.
    /// </summary>
    GameObject GetRoadSystemObj(AssetBundle bundle, int sceneID, string roadName)
    {
        UnityEngine.Object obj = bundle.LoadAsset(roadName);

        if (sceneID == (int)CoreUtilities.SceneType.Bullet)
        {
            var ta = obj as TextAsset;
            var segment = (Segment)DataSerializer.Deserialize(ta.bytes, SegmentFactory.Instance);
            segment.id = ta.name;   //克隆，否则每次都会创建新的对象

            Resources.UnloadAsset(ta);
            if (segment != null)
            {
                var road = new GameObject(roadName);

                Transform t_model = new GameObject("model").transform;
                t_model.parent = road.transform;
                t_model.localPosition = Vector3.zero;
                t_model.localRotation = Quaternion.identity;
                t_model.localScale = Vector3.one;

                RoadSystemDll.RoadModelConfig.CreateChunkFromSegmentGenerators(segment, road.transform, t_model);
                return road;
            }
        }
        else
        {
            GameObject prefab = obj as GameObject;
            if (prefab != null)
            {
                var road = GameObject.Instantiate(prefab) as GameObject;
                road.name = roadName;
                return road;
            }
        }

        return null;
    }

    /// <summary>
    /// Same as the bundle overload, but it reads Segments/{roadName} for Bullet scenes and
    /// scene{sceneID}/{roadName} from Resources for others. It returns null when the asset is
    /// missing.
    /// </summary>
    GameObject GetRoadSystemObj(int sceneID, string roadName)
    {
        if (sceneID == (int)CoreUtilities.SceneType.Bullet)
        {
            var segment = LoadRoadSystemSegment(roadName);

            if (segment != null)
            {
				var road = new GameObject(roadName);
				
				Transform t_model = new GameObject("model").transform;
				t_model.parent = road.transform;
				t_model.localPosition = Vector3.zero;
				t_model.localRotation = Quaternion.identity;
				t_model.localScale = Vector3.one;
				
				RoadSystemDll.RoadModelConfig.CreateChunkFromSegmentGenerators(segment, road.transform, t_model);

				return road;
            }
        }
        else
        {
			GameObject prefab = Resources.Load("scene" + sceneID + "/" + roadName,typeof(GameObject)) as GameObject;
			if (prefab != null)
			{
				var road = GameObject.Instantiate(prefab) as GameObject;
                road.name = roadName;                
				return road;
			}
        }

        return null;
    }

	/// <summary>
	/// Returns null when no TextAsset exists under Segments. It unloads the TextAsset after
	/// deserializing.
	/// </summary>
	public static Segment LoadRoadSystemSegment (string segmentName)
	{
		TextAsset ta = Resources.Load("Segments/"+ segmentName, typeof(TextAsset)) as TextAsset;
		if (ta == null)
			return null;
		
		Segment segment = (Segment)DataSerializer.Deserialize(ta.bytes, SegmentFactory.Instance);
        segment.id = ta.name;   //克隆，否则每次都会创建新的对象
		
		Resources.UnloadAsset(ta);
		
		return segment;
	}
}
