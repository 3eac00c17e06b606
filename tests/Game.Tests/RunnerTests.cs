// The run's own rules, in-process: the road sequence of the map table.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RunnerTests
    {
        [Fact]
        public void MapRandomChainsTheTableAndLoopsTheLastScene()
        {
            var random = new GameObject("mapRandom").AddComponent<MapRandom>();
            // Resetting starts the sequence from the table's first scene.
            random.ResetMapRandom();
            var ids = new List<int>();
            MapConfig c = null;
            // Twelve draws walk the table's chain: 1 to 7, back to 2 and 3, then 9 and 8, and then
            // 1 again. The last draw is marked with loop 1, and the scene map is still not
            // finished.
            for (int i = 0; i < 12; i++) { c = random.GetNextMapContent(); ids.Add(c.mapID); }
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 2, 3, 9, 8, 1 }, ids);
            Assert.Equal(1, c.loop);
            Assert.False(random.IsSceneMapFinished());
            random.ResetMapRandom();
            // Skipping 2 after a reset lands on map 3.
            Assert.Equal(3, random.SkipMap(2).mapID);
            var maps = new Dictionary<int, Dictionary<int, LoadMapInfo>>();
            // Group 1 lists each map of the chain once, in the order 1..7, 9, 8, and map 2's entry
            // has num 1.
            random.GetAllMapID(maps, null);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 9, 8 }, new List<int>(maps[1].Keys).ToArray());
            Assert.Equal(1, maps[1][2].num);
        }
    }
}
