// The editor's context-menu tools run on the engine stand-in (`tool Class.Method [PATH]`): the config writers and a road prefab's
// serializers (Resources/Views/RoadPrefab.json), and the renaming tool (Resources/Views/ChangeNameTool.json).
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
        static string Road(string screen) => string.Join("\n", screen.Split('\n').SkipWhile(l => l != "RoadPrefab").TakeWhile(l => l == "RoadPrefab" || l.StartsWith(" ")));

        [Fact]
        public void XmlCreaterWritesItsConfigsIntoTheDataFolderAndEachReadsBackThroughFileUtil()
        {
            var dir = GameRun.NewDataDir();
            Directory.CreateDirectory(Path.Combine(dir, "Resources"));
            File.WriteAllText(Path.Combine(dir, "Resources", "StoryConfig.json"), "[{\"RoleName\":\"熊大\"},{\"RoleName\":\"熊二\"}]");
            File.WriteAllText(Path.Combine(dir, "Resources", "Online_Reward_Config.json"),
                "[{\"index\":1,\"time\":60,\"rewards\":\"1_100\",\"doubleRewards\":\"1_200\",\"payDoubleID\":0,\"priceID\":1}]");
            var r = GameRun.RunIn(dir, "wait 1", "tool XmlCreater.CreateEquipConfig", "tool XmlCreater.CreateStoryConfig", "tool XmlCreater.CreateOnlineRewardConfig",
                "tool XmlCreater.Initialize", "quit");
            Assert.Contains("tool: no context-menu item XmlCreater.Initialize", r.Errors);
            Assert.False(File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", "StoryConfig.json")));
            var built = new List<EquipmentConfig>();
            FileUtil.loadConfig("EquipmentConfig", ref built);
            // Read back as the game reads its tables: from this process's data folder, where the files are copied for the while.
            var mine = Path.Combine(Application.persistentDataPath, "Resources");
            Directory.CreateDirectory(mine);
            try
            {
                foreach (var f in Directory.GetFiles(Path.Combine(dir, "Resources"))) File.Copy(f, Path.Combine(mine, Path.GetFileName(f)));
                var equips = new List<EquipmentConfig>();
                var stories = new List<StoryConfig>();
                var rewards = new List<OnlineRewardData>();
                FileUtil.loadConfig("EquipmentConfig", ref equips);
                FileUtil.loadConfig("StoryConfig", ref stories);
                FileUtil.loadConfig("Online_Reward_Config", ref rewards);
                Assert.Equal(built.Select(e => e.itemID), equips.Select(e => e.itemID));
                Assert.All(equips, e => Assert.Equal("Players/Equip/Equip_1", e.levelsModel));
                Assert.Equal(new[] { "泰罗·奥特曼", "泰罗·奥特曼" }, stories.Select(s => s.RoleName));
                Assert.Equal("1_100", Assert.Single(rewards).rewards);
                Assert.Equal(3, rewards[0].priceID);
            }
            finally { Directory.Delete(mine, true); }
        }

        [Fact]
        public void ARoadsBuildsAndDecorationsAreSerializedToTheirDataAndRestoredFromIt()
        {
            var r = GameRun.Run("wait 3", "tool BuildGroupNew.SerializeBuilds RoadPrefab/1-builds", "tool BuildGroup.CreateBuildInfos RoadPrefab", "show",
                "tool BuildGroupNew.DeserializeBulids RoadPrefab/1-builds", "tool BuildGroup.CreateBuilds RoadPrefab", "show",
                "show RoadPrefab/1-builds/Fence(Clone)", "show RoadPrefab/decorations/Tree", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            Assert.Contains("\n  decorations\n  1-builds\n  Obstacle1\n", Road(s[0]));
            Assert.Contains("\n  decorations\n    Tree\n    Lamp\n  1-builds\n    House(Clone)\n    Fence(Clone)\n  Obstacle1\n", Road(s[1]));
            Assert.Contains("RoadPrefab/1-builds/Fence(Clone) position=(-6, 0, 30)", s[1]);
            Assert.Contains("RoadPrefab/decorations/Tree position=(-3, 0, 12)", s[1]);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void ObstacleGroupsSerializeTakesItsObstaclesAndPropSpawnsIntoItsData()
        {
            var r = GameRun.Run("wait 3", "tool ObstacleGroup.SerializeObstacles RoadPrefab/Obstacle1", "show",
                "tool ObstacleGroup.DeserializeObstacles RoadPrefab/Obstacle1", "show RoadPrefab/Obstacle1/ObstacleComponent(Clone)", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            Assert.EndsWith("\n  Obstacle1", Road(s[0]));
            Assert.Contains("RoadPrefab/Obstacle1/ObstacleComponent(Clone) position=(1.5, 0, 40)", s[0]);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void TheSerializedDataHoldsEachBuildObstacleAndPropSpawnWithItsPlace()
        {
            EngineHost.Command("tool BuildGroupNew.SerializeBuilds RoadPrefab/1-builds");
            EngineHost.Command("tool ObstacleGroup.SerializeObstacles RoadPrefab/Obstacle1");
            var builds = EngineHost.FindForPlayer("RoadPrefab/1-builds").GetComponent<BuildGroupNew>();
            var data = (BuildGroupData)builds.GetComponent<DataSerializableProxyBehavior>().data;
            Assert.Equal(new[] { "House", "Fence" }, data.buildList.Select(b => b.buildName));
            Assert.Equal(new Vector3(6, 0, 10), data.buildList[0].localPosition);
            Assert.Equal(new Vector3(2, 1, 1), data.buildList[1].localScale);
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
            var r = GameRun.Run("wait 1", "tool ChangeNameTool.DoFindGameObject", "tool ChangeNameTool.DoChangeName", "show", "quit");
            // A match under an object of its own name is left alone, as the tool's scan says.
            Assert.EndsWith("\nChangeNameTool\n  Rock\n    Cube\n  Trees\n    Rock\n    Tree\n", r.Output);
        }
    }
}
