// The start: the host's part (see README). It registers the builders of the game's two scenes, as the
// missing scene files would hold their objects, and hands over to the engine stand-in's frame loop.
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.RegisterScene(0, "Boot", BuildBoot);
        EngineHost.RegisterScene(1, "Demo", BuildDemo);
        EngineHost.Run(System.Console.In, System.Console.Out);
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
        root.AddComponent<LoginManager>();

        // The loading screen (LoadingUI), last.
    }

    // Scene 1, "Demo", which LoadingUI loads: Managers, Player (with its Fairy), the camera.
    static void BuildDemo()
    {
        var managers = new GameObject("Managers");
        // MapManager, AssetManager, BossManager, SceneLoadManager, SpawnManager: one AddComponent line each, here.

        var player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        // PlayerControl, here.
        var fairy = new GameObject("Fairy");
        fairy.transform.SetParent(player.transform, false);
        // FairyControl, here.

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // CameraFollow, SmoothShakeEffect, here.
    }
}
