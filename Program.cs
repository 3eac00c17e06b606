// The start: the host's part (see README). It registers the builders of the game's two scenes, as the
// missing scene files would hold their objects, and hands over to the engine stand-in's frame loop.
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.Editor = args.Contains("--editor");
        EngineHost.RegisterScene(0, "Boot", BuildBoot);
        EngineHost.RegisterScene(1, "Demo", BuildDemo);
        EngineHost.Run(System.Console.In, System.Console.Out);
    }

    // A scene leaves these references empty until the game sets them: no blank stand-in for them.
    static void Unset(Component c, params string[] fields)
    {
        foreach (var name in fields)
        {
            var f = c.GetType().GetField(name);
            if (f == null) continue;
            if (f.GetValue(c) is Object v && v != null) Object.DestroyImmediate(v is Component comp ? comp.gameObject : v);
            f.SetValue(c, null);
        }
    }

    // Scene 0, the boot: the persistent UI root with the boot managers, then the loading screen.
    // (A builder's objects all get their Awake after it returns, as in a loaded scene.)
    static void BuildBoot()
    {
        var root = new GameObject("UIRoot");
        root.AddComponent<DontDestroyObject>();
        root.AddComponent<QualityManager>();
        // Boot managers (UIManager, DataController, MusicManager, ...): one AddComponent line each, here.
        root.AddComponent<UIManager>();
        root.AddComponent<MusicManager>();
        root.AddComponent<LTUIInterface>();
        root.AddComponent<JewelManager>();
        root.AddComponent<VipManager>();
        root.AddComponent<PetManager>();
        root.AddComponent<GiftManager>();
        root.AddComponent<MonthGiftMgr>();
        root.AddComponent<DataController>();
        // The receivers of the SDK's missed-order answer (MissionOrders), awake before the SDK starts.
        root.AddComponent<MissionOrderCensor>();
        root.AddComponent<MissionOrderLogic>();
        root.AddComponent<AldeniaManager>();
        root.AddComponent<ItemManager>();
        root.AddComponent<PaymentManager>();
        root.AddComponent<FightAddManger>();
        // AlertPicManager: the scene holds its row prefab, which carries an AlertPicItem.
        var alertPic = root.AddComponent<AlertPicManager>();
        alertPic.objAlertPicItemPrefab.AddComponent<AlertPicItem>();
        alertPic.objAlertPicItemPrefab.SetActive(false);
        alertPic.transItemFather.SetParent(alertPic.transFather, false);
        alertPic.rectImageBG.SetParent(alertPic.transFather, false);
        alertPic.transFather.gameObject.SetActive(false);
        root.AddComponent<FightValueManger>();
        // ExpManager: the scene holds its experience table (70 role levels).
        root.AddComponent<ExpManager>().expConfig = Enumerable.Range(0, 70).Select(l => 100 + 50 * l).ToArray();

        root.AddComponent<SignInManager>();
        root.AddComponent<ActiveValueManager>();
        root.AddComponent<PlantingTreeRewardItemManager>();
        root.AddComponent<ScoreLotteryManager>();
        root.AddComponent<ShakeGiftManage>();
        root.AddComponent<LoginManager>();
        root.AddComponent<DataConvert>();
        root.AddComponent<AchievementManager>();
        // AchievementTipsUI: the scene holds its banner, hidden until an achievement is reached.
        var achievementTips = root.AddComponent<AchievementTipsUI>();
        achievementTips.textTips.transform.SetParent(achievementTips.objContent.transform, false);
        achievementTips.objContent.SetActive(false);

        // WorldCupManager: the scene holds the World Cup's teams (the first is the player's).
        root.AddComponent<WorldCupManager>().AllWorldCupTeam = new System.Collections.Generic.List<string> { "中国", "巴西", "德国", "阿根廷", "法国", "西班牙", "意大利", "英格兰" };
        root.AddComponent<PropManager>();
        root.AddComponent<WinterPartyManager>();
        root.AddComponent<LocalRankManager>();
        new GameObject("Canvas", typeof(RectTransform), typeof(UnityEngine.UI.CanvasScaler)).transform.SetParent(root.transform, false);
        root.AddComponent<ShoesManager>().objShoesEffects = Enumerable.Range(0, 5).Select(i => Resources.Load<GameObject>("Effect/ShoesEffect_" + i)).ToArray();
    }

    // Scene 1, "Demo", which LoadingUI loads: Managers, Player (with its Fairy), the camera.
    static void BuildDemo()
    {
        // The 3-D menu stage: "Start" (StartSceneCtrl) asks for the privacy consent at first start. Its camera carries
        // the stage's camera moves (to the ride, to the pet); the stage holds the boat's stand for the chosen role's
        // model, the camera's place in front of it and the pet's stand.
        var stage = new GameObject("Start").AddComponent<StartSceneCtrl>();
        stage.sceneCamera.AddComponent<Animation>();
        Transform Stand(string name, Transform parent) { var t = new GameObject(name).transform; t.SetParent(parent, false); return t; }
        Stand("pos1", stage.Boat);
        Stand("PetPosition", Stand("Pet", stage.transform));
        stage.playerCameraPosition = new[] { Stand("CameraPosition", stage.transform) };

        var managers = new GameObject("Managers");
        var mm = managers.AddComponent<MapManager>();
        Unset(mm, "preMap", "curMap", "nextMap", "curGround", "nextGround", "spline");
        // The start road prefab with its intro (the runners of StartScene).
        mm.startScene.SetActive(false);
        mm.startScene.AddComponent<Ground>();
        var intro = mm.startScene.AddComponent<StartScene>();
        intro.xiongEr.AddComponent<StartPlayerCtrl>();
        intro.xiongEr.AddComponent<Animation>();
        intro.guangTouQiang.AddComponent<StartPlayerCtrl>();
        new GameObject("model").AddComponent<Animation>().transform.SetParent(intro.guangTouQiang.transform, false);
        // The football road prefab, with its penalty sequence (Resources/Views/WorldCupRoad.json).
        var assets = managers.AddComponent<AssetManager>();
        Unset(assets, "worldCupRoadPrefab");
        assets.worldCupRoadPrefab = Resources.Load<GameObject>("WorldCupRoad");
        // The coin and the pickups that the roads' coin rows place (ObjectUtil), placeholders carrying their class
        // (Resources/Views/<field>.json); the rope and the swim sections' tutorial roads (Resources/Views/Rope_2_1.json, Swim_2_1.json).
        var pickups = new[] { "PropCoin", "puzzlePrefab", "jewelPrefab", "pineapplePrefab", "bananaPrefab", "lollipopPrefab", "pineapplePrefabNew",
            "strawberryPrefabNew", "orangePrefabNew", "shoesPrefab", "objSnowManPrefab", "objWaterPrefab", "objFertilizePrefab" };
        Unset(assets, pickups);
        foreach (var f in pickups) typeof(AssetManager).GetField(f).SetValue(assets, Resources.Load<GameObject>(f == "PropCoin" ? "Coins" : f));
        assets.ropeRoadList = new[] { Resources.Load<GameObject>("scene2/Rope_2_1") };
        // The rope road's BuildGroup lists its animals, as its editor's context menu did (view data names no child in a list).
        assets.ropeRoadList[0].GetComponent<BuildGroup>().MatchControl();
        // A new player's first run goes over the guide road (Resources/Views/Guide_1.json: the guide's steps and its end).
        assets.GuideMapList = new[] { Resources.Load<GameObject>("scene1/Guide_1") };
        assets.swimRoadList = new[] { Resources.Load<GameObject>("scene2/Swim_2_1") };
        assets.BossMapList = new[] { Resources.Load<GameObject>("scene1/Boss_1_1"), Resources.Load<GameObject>("scene1/Boss_1_2") };
        // After the boss, scene 1's translate road (its LoadMap trigger loads scene 2) and its transition road lead into scene 2's roads.
        assets.SceneTranslateList = new[] { Resources.Load<GameObject>("scene1/SceneTranslate_1_1") };
        assets.TranslateMapList = new[] { Resources.Load<GameObject>("scene1/Translate_1_1") };
        // The forest boss (Resources/Views/BossFly.json) with the bomb it drops and the weapon it throws.
        var bosses = managers.AddComponent<BossManager>();
        Unset(bosses, "BossFly");
        bosses.BossFly = Resources.Load<GameObject>("BossFly");
        var forest = bosses.BossFly.GetComponent<BossControl>();
        (forest.bomb, forest.weapon) = (Resources.Load<GameObject>("BossBomb"), Resources.Load<GameObject>("BossWeapon"));
        managers.AddComponent<SceneLoadManager>();
        managers.AddComponent<SpawnManager>().pickups = new[] { Resources.Load<GameObject>("Coins") };

        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        player.AddComponent<Animation>();
        var control = player.AddComponent<PlayerControl>();
        Unset(control, "controller", "splineCtrl", "modeCtrl", "pet", "petControl", "hunterControl", "tr", "football", "curCollider", "magnetObject");
        // The player's animation (the Titan's growing), the rides' mounts: models with their animation (Resources/Views/TigerPrefab.json, sealPrefab.json).
        Unset(control, "TigerPrefab", "sealPrefab", "sealQiangPrefab");
        control.TigerPrefab = Resources.Load<GameObject>("TigerPrefab");
        control.sealPrefab = control.sealQiangPrefab = Resources.Load<GameObject>("sealPrefab");
        // The touch steering (Scoll): a swipe's lane change, the rope swing's hold.
        player.AddComponent<Scoll>();
        // The rope swing's tuning (PlayerRopeFlap): plain values, as the code gives none: a 2 s jump, a 45° swing each side of a pivot 10 ahead and 10 up.
        control.ropeFlap.offset = new Vector2(10, 10);
        control.ropeFlap.maxAngle = 45;
        control.ropeFlap.m_startSpeed = 15;
        control.ropeFlap.gravity = 20;
        // The magnet's reach: Coins.MoveToPlayer draws a coin to 10 ahead of and 5 above the runner (less far ahead at a slow
        // draw), where this trigger, the runner's and on a body of its own, meets it, so the drawn coins are collected.
        var reach = new GameObject("MagnetReach") { tag = "Player" };
        reach.transform.SetParent(player.transform, false);
        reach.transform.localPosition = new Vector3(0, 5, 6);
        reach.AddComponent<Rigidbody>().isKinematic = true;
        var reachBox = reach.AddComponent<BoxCollider>();
        (reachBox.isTrigger, reachBox.size) = (true, new Vector3(1, 2, 10));
        var fairy = new GameObject("Fairy");
        fairy.transform.SetParent(player.transform, false);
        fairy.AddComponent<FairyControl>();

        // The hunter who chases the runner after a stumble and taunts it at a death (its model is Player_9); it waits
        // hidden. Its camera target looks back at it from in front.
        var hunter = new GameObject("Hunter");
        hunter.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        var hunterControl = hunter.AddComponent<HunterControl>();
        Unset(hunterControl, "spline");
        hunterControl.cameraTarget.localPosition = new Vector3(0, 5, 10);
        hunterControl.cameraTarget.localRotation = Quaternion.Euler(0, 180, 0);
        player.GetComponent<PlayerControl>().hunterControl = hunterControl;

        // The coin prefabs (the roads' and the spawn table's) move themselves (their tr) to the runner under a magnet.
        foreach (var coin in new[] { "Coins", "Spawn/Coins" }.Select(p => Resources.Load<GameObject>(p).GetComponent<Coins>()))
        {
            Unset(coin, "tr");
            coin.tr = coin.transform;
        }

        // The camera rig, which CameraFollow moves (its target rides on the runner). Its child, SmoothShakeEffect's
        // shakeTarget, is the camera (CameraFollow's cam, which the run's intro switches on), shaken in its local
        // place: shake 1 (a hit) is two loops of up and down.
        var camera = new GameObject("Main Camera");
        var follow = camera.AddComponent<CameraFollow>();
        var shake = camera.AddComponent<SmoothShakeEffect>();
        Unset(follow, "cam");
        shake.shakeTarget.tag = "MainCamera";
        follow.cam = shake.shakeTarget.gameObject.AddComponent<Camera>();
        follow.target.SetParent(player.transform, false);
        SmoothShakeAttribute Step(SmoothShakeDirect direct) => new SmoothShakeAttribute { shakeDirect = direct, shakeSpeed = 20, shakeOffset = 0.5f };
        shake.shakeList = new[] { new SmoothShakeInfo { loopTimer = 2, shakeAttributes = new[] { Step(SmoothShakeDirect.Up), Step(SmoothShakeDirect.Down) } } };
    }
}
