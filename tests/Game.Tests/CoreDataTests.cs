// The game's data-side services in-process: the saved-value encoding, events, saved values, configs, times.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreDataTests
    {
        public class Row { public int id; public string name; }

        [Fact]
        public void Md5CodeRoundTripsAndLeavesPlainValues()
        {
            Assert.Equal("金币 1000", MD5Code.Decode(MD5Code.Encode("金币 1000")));
            Assert.NotEqual("1000", MD5Code.Encode("1000"));
            Assert.Equal("1400", MD5Code.Decode("1400"));
            Assert.Equal("1_1_0_5", MD5Code.Decode("1_1_0_5"));
            Assert.Equal("", MD5Code.Decode(""));
        }

        [Fact]
        public void EventReachesListenerUntilRemoved()
        {
            var heard = new List<ItemID>();
            OnGameEvent listener = (sender, evt) => heard.Add(((ItemCountChangeEvent)evt).itemId);
            GameEventDispatcher.addListener("ItemCountChangeEvent", listener);
            GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent(ItemID.Coin, 5));
            GameEventDispatcher.removeListener("ItemCountChangeEvent", listener);
            GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent(ItemID.Diamond, 1));
            Assert.Equal(new[] { ItemID.Coin }, heard);
        }

        [Fact]
        public void SavedValuesReadBack()
        {
            string key = "core-data-" + Guid.NewGuid().ToString("N");
            Assert.Equal(7, PlayerUtils.GetInt(key, 7));
            PlayerUtils.Save(key, 1234);
            Assert.Equal(1234, PlayerUtils.GetInt(key));
            Assert.NotEqual("1234", PlayerPrefs.GetString(key));
            PlayerUtils.Save(key + "f", 0.5f);
            Assert.Equal(0.5f, PlayerUtils.GetFloat(key + "f", 1));
            PlayerPrefs.SetString(key + "s", MD5Code.Encode("0"));
            Assert.Equal("0", PlayerUtils.GetString(key + "s", "9"));
            PlayerPrefs.SetInt(key + "i", 1);
            Assert.Equal(1, PlayerUtils.GetInt(key + "i", 0));
        }

        [Fact]
        public void GameDataAddsUpAndKeepsRunValuesApart()
        {
            int before = GameDataManager.getVali(G_DataType.Survival);
            GameDataManager.addVal(G_DataType.Survival, 1);
            GameDataManager.addVal(G_DataType.Survival, 1);
            Assert.Equal(before + 2, GameDataManager.getVali(G_DataType.Survival));
            Assert.Equal(0, GameDataManager.getVali(G_DataType.RoundKill, false));
            int slot8 = GameDataManager.getVali(G_DataType.EndlessItemReward, 8), slot9 = GameDataManager.getVali(G_DataType.EndlessItemReward, 9);
            GameDataManager.addVal(G_DataType.EndlessItemReward, 8, 3);
            Assert.Equal(slot8 + 3, GameDataManager.getVali(G_DataType.EndlessItemReward, 8));
            Assert.Equal(slot9, GameDataManager.getVali(G_DataType.EndlessItemReward, 9));
        }

        [Fact]
        public void ConfigWrittenIsLoadedAndMissingOneLeavesTheList()
        {
            string name = "CoreDataTest" + Guid.NewGuid().ToString("N");
            var rows = new List<Row> { new Row { id = 1, name = "a" } };
            FileUtil.loadConfig(name, ref rows);
            Assert.Single(rows);
            FileUtil.writeConfigToFile(name + "W", new List<Row> { new Row { id = 2, name = "护盾" }, new Row { id = 3 } });
            try
            {
                FileUtil.loadConfig(name + "W", ref rows, null, false);
                Assert.Equal(new[] { 2, 3 }, rows.ConvertAll(r => r.id));
                Assert.Equal("护盾", rows[0].name);
            }
            finally { File.Delete(Path.Combine(Application.dataPath, "Resources", name + "W.json")); }
        }

        [Fact]
        public void CountdownTextGivesBackItsSeconds()
        {
            Assert.Equal("11:40", TimeManager.ConvertToString(700));
            Assert.Equal(700, TimeManager.ConvertToSceond(TimeManager.ConvertToString(700)));
            Assert.Equal(3725, TimeManager.ConvertToSceond(TimeManager.ConvertToString(3725)));
            var now = new DateTime(2024, 5, 1, 8, 30, 0);
            Assert.Equal(now, TimeManager.ConvertDateTimeFromBinaryString(TimeManager.ConvertDateTimeToString(now)));
        }

        [Fact]
        public void RunStateNamesAreOneState()
        {
            Assert.Equal(GameState.Running, GameState.Run);
            Assert.Equal(GameState.Running, GameState.游戏进行中);
            Assert.Equal(GameState.Die, GameState.Dead);
            Assert.Equal(Gesture.Left, Gesture.left);
            Assert.Equal(Gesture.Left, Gesture.左滑);
        }
    }
}
