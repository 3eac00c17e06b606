// The editor's context-menu tools run on the engine stand-in (`tool Class.Method [PATH]`) in the editor's session (--editor): the config
// writers and a road prefab's serializers (Resources/Views/RoadPrefab.json), and the renaming tool (Resources/Views/ChangeNameTool.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Runs the given lines in editor mode in a fresh data folder.
        /// </summary>
        static GameRun.Result Editor(params string[] lines) => GameRun.RunIn(GameRun.NewDataDir(), true, lines);
        /// <summary>
        /// Cuts one dump down to the "RoadPrefab" line and the indented lines that follow it,
        /// stopping at the first unindented line.
        /// </summary>
        static string Road(string screen) => string.Join("\n", screen.Split('\n').SkipWhile(l => l != "RoadPrefab").TakeWhile(l => l == "RoadPrefab" || l.StartsWith(" ")));

        [Fact]
        public void ToolIsRefusedInAPlayersSessionAndInTheEditorsKeepsWhatItGivesInTheEditorsFolder()
        {
            // A player's session refuses the tool and saves nothing. The editor session on the
            // same folder saves the value under "editor", where the entry's second element decodes
            // to "100", and the player's own save still lacks the key.
            var player = GameRun.Run("wait 3", "tool PlantingTreePanel.AddFertilizeAndWater", "quit");
            Assert.Contains("tool: the editor's tools run only in the editor (start it with --editor)", player.Errors);
            Assert.False(GameRun.Saved(player.DataDir).ContainsKey("item_count_1043"));
            GameRun.RunIn(player.DataDir, true, "wait 3", "tool PlantingTreePanel.AddFertilizeAndWater", "quit");
            Assert.Equal("100", MD5Code.Decode(GameRun.Saved(Path.Combine(player.DataDir, "editor"))["item_count_1043"][1]));
            Assert.False(GameRun.Saved(player.DataDir).ContainsKey("item_count_1043"));
        }

        // The editor's sign-in config (seven loop rows of 1 coin) is read back by the editor's next session, on its own saved values
        // (the loop set); a player's session on the same data folder still reads the build's table.
        [Fact]
        public void AConfigTheEditorWritesIsReadBackByTheEditorAndNeverByAPlayer()
        {
            var dir = GameRun.NewDataDir();
            // The sign-in config is written in editor mode. Setting SignInRewardType in the
            // editor's save then makes the editor's next session use the written table, which
            // offers 1 coin, while a player's session on the same folder still offers 500.
            GameRun.RunIn(dir, true, "wait 1", "tool SignInManager.CreateCfg UIRoot", "quit");
            File.WriteAllText(Path.Combine(dir, "editor", "playerprefs.json"), "{\"SignInRewardType\":[\"s\",\"" + MD5Code.Encode("0") + "\"]}");
            Assert.Contains("LabTips: \"今日签到可获得:金币×1\"", GameRun.RunIn(dir, true, "wait 8", "show", "quit").Output);
            Assert.Contains("LabTips: \"今日签到可获得:金币×500\"", GameRun.RunIn(dir, "wait 8", "show", "quit").Output);
        }

        // The editor's VIP config writer makes a sample whose first daily reward has no count ("1_"): the editor's next session,
        // which reads it, still loads its configs and comes to the menu.
        [Fact]
        public void TheEditorsSampleVipConfigStillBootsTheEditorToTheMenu()
        {
            var dir = GameRun.NewDataDir();
            // The VIP sample is written first, then a second editor session must still reach
            // MainUI.
            GameRun.RunIn(dir, true, "wait 3", "tool VipManager.CreateVipXml", "quit");
            Assert.Contains("\n  MainUI\n", GameRun.RunIn(dir, true, "wait 3", "show", "quit").Output);
        }

        [Fact]
        public void XmlCreaterWritesItsConfigsIntoTheEditorsFolderAndEachReadsBackThroughFileUtil()
        {
            var dir = GameRun.NewDataDir();
            // The story and online-reward files are seeded in the editor's Resources folder before
            // the tools run, so the readback below shows what the tools did to them.
            Directory.CreateDirectory(Path.Combine(dir, "editor", "Resources"));
            File.WriteAllText(Path.Combine(dir, "editor", "Resources", "StoryConfig.json"), "[{\"RoleName\":\"熊大\"},{\"RoleName\":\"熊二\"}]");
            File.WriteAllText(Path.Combine(dir, "editor", "Resources", "Online_Reward_Config.json"),
                "[{\"index\":1,\"time\":60,\"rewards\":\"1_100\",\"doubleRewards\":\"1_200\",\"payDoubleID\":0,\"priceID\":1}]");
            var r = GameRun.RunIn(dir, true, "wait 1", "tool XmlCreater.CreateEquipConfig", "tool XmlCreater.CreateStoryConfig", "tool XmlCreater.CreateOnlineRewardConfig",
                "tool XmlCreater.Initialize", "quit");
            // Initialize is not a context-menu item, so it is refused. Nothing is written to the
            // build's own Resources folder.
            Assert.Contains("tool: no context-menu item XmlCreater.Initialize", r.Errors);
            Assert.False(File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", "StoryConfig.json")));
            var built = new List<EquipmentConfig>();
            // This reads the build's equipment table in player mode, for comparison with the
            // editor's copy.
            FileUtil.loadConfig("EquipmentConfig", ref built);
            // Read back as the editor reads its tables: from this process's editor's folder, where the files are copied for the while.
            EngineHost.Editor = true;
            var mine = Path.Combine(Application.persistentDataPath, "Resources");
            Directory.CreateDirectory(mine);
            try
            {
                // The editor's written files are copied into this process's folder so FileUtil
                // reads them in editor mode; the finally block removes them and turns editor mode
                // off.
                foreach (var f in Directory.GetFiles(Path.Combine(dir, "editor", "Resources"))) File.Copy(f, Path.Combine(mine, Path.GetFileName(f)));
                var equips = new List<EquipmentConfig>();
                var stories = new List<StoryConfig>();
                var rewards = new List<OnlineRewardData>();
                FileUtil.loadConfig("EquipmentConfig", ref equips);
                FileUtil.loadConfig("StoryConfig", ref stories);
                FileUtil.loadConfig("Online_Reward_Config", ref rewards);
                Assert.Equal(built.Select(e => e.itemID), equips.Select(e => e.itemID));
                Assert.All(equips, e => Assert.Equal("Players/Equip/Equip_1", e.levelsModel));
                // Both story entries now read 泰罗·奥特曼 rather than the seeded names, and the single
                // online entry keeps "1_100" but has priceID 3 where the seed had 1.
                Assert.Equal(new[] { "泰罗·奥特曼", "泰罗·奥特曼" }, stories.Select(s => s.RoleName));
                Assert.Equal("1_100", Assert.Single(rewards).rewards);
                Assert.Equal(3, rewards[0].priceID);
            }
            finally { Directory.Delete(mine, true); EngineHost.Editor = false; }
        }

        [Fact]
        public void ARoadsBuildsAndDecorationsAreSerializedToTheirDataAndRestoredFromIt()
        {
            // The first dump is taken after serialising and clearing the builds and decorations.
            // The second is taken after restoring them, followed by the position lines of one
            // build and one decoration.
            var r = Editor("wait 3", "tool BuildGroupNew.SerializeBuilds RoadPrefab/1-builds", "tool BuildGroup.CreateBuildInfos RoadPrefab", "show",
                "tool BuildGroupNew.DeserializeBulids RoadPrefab/1-builds", "tool BuildGroup.CreateBuilds RoadPrefab", "show",
                "show RoadPrefab/1-builds/Fence(Clone)", "show RoadPrefab/decorations/Tree", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            // After serialising, the three groups are listed with no children.
            Assert.Contains("\n  decorations\n  1-builds\n  Obstacle1\n", Road(s[0]));
            // After restoring, the children come back in order under their groups, with Fence at
            // (-6, 0, 30) and Tree at (-3, 0, 12).
            Assert.Contains("\n  decorations\n    Tree\n    Lamp\n  1-builds\n    House(Clone)\n    Fence(Clone)\n  Obstacle1\n", Road(s[1]));
            Assert.Contains("RoadPrefab/1-builds/Fence(Clone) position=(-6, 0, 30)", s[1]);
            Assert.Contains("RoadPrefab/decorations/Tree position=(-3, 0, 12)", s[1]);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void ObstacleGroupsSerializeTakesItsObstaclesAndPropSpawnsIntoItsData()
        {
            // The path line printed after deserialising contains no "\nUIRoot\n", so it stays in
            // s[0] together with the first dump.
            var r = Editor("wait 3", "tool ObstacleGroup.SerializeObstacles RoadPrefab/Obstacle1", "show",
                "tool ObstacleGroup.DeserializeObstacles RoadPrefab/Obstacle1", "show RoadPrefab/Obstacle1/ObstacleComponent(Clone)", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            // Road stops at that path line, so Obstacle1 being the last line means the serialised
            // group has no children left.
            Assert.EndsWith("\n  Obstacle1", Road(s[0]));
            Assert.Contains("RoadPrefab/Obstacle1/ObstacleComponent(Clone) position=(1.5, 0, 40)", s[0]);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void TheSerializedDataHoldsEachBuildObstacleAndPropSpawnWithItsPlace()
        {
            // Editor mode is turned on only while the two tools run in-process, then turned off
            // before the data is inspected.
            EngineHost.Editor = true;
            EngineHost.Command("tool BuildGroupNew.SerializeBuilds RoadPrefab/1-builds");
            EngineHost.Command("tool ObstacleGroup.SerializeObstacles RoadPrefab/Obstacle1");
            EngineHost.Editor = false;
            // The builds' data lists House then Fence, with House at (6, 0, 10) and Fence scaled
            // (2, 1, 1).
            var builds = EngineHost.FindForPlayer("RoadPrefab/1-builds").GetComponent<BuildGroupNew>();
            var data = (BuildGroupData)builds.GetComponent<DataSerializableProxyBehavior>().data;
            Assert.Equal(new[] { "House", "Fence" }, data.buildList.Select(b => b.buildName));
            Assert.Equal(new Vector3(6, 0, 10), data.buildList[0].localPosition);
            Assert.Equal(new Vector3(2, 1, 1), data.buildList[1].localScale);
            // The obstacle group holds one obstacle of id 1 at (1.5, 0, 40) and one prop spawn of
            // id 2 at (0, 0, 50). Its serialised data also holds exactly one of each.
            var group = EngineHost.FindForPlayer("RoadPrefab/Obstacle1").GetComponent<ObstacleGroup>();
            Assert.Equal(1, Assert.Single(group.obstacleInfoList).obstacleID);
            Assert.Equal(new Vector3(1.5f, 0, 40), group.obstacleInfoList[0].localPosition);
            Assert.Equal(2, Assert.Single(group.propSpawnInfos).spawnID);
            Assert.Equal(new Vector3(0, 0, 50), group.propSpawnInfos[0].localPosition);
            var saved = (ObstacleGroupData)group.GetComponent<DataSerializableProxyBehavior>().data;
            Assert.Single(saved.obstacleInfoList);
            Assert.Single(saved.propSpawnInfos);
        }

        [Fact]
        public void ChangeNameToolFindsTheChildrenNamedInItsConfigAndRenamesThem()
        {
            // Finding runs before renaming, and the dump is the last output, so the tree is
            // matched at the very end.
            var r = Editor("wait 1", "tool ChangeNameTool.DoFindGameObject", "tool ChangeNameTool.DoChangeName", "show", "quit");
            // A match under an object of its own name is left alone, as the tool's scan says.
            Assert.EndsWith("\nChangeNameTool\n  Rock\n    Cube\n  Trees\n    Rock\n    Tree\n", r.Output);
        }
    }
}
