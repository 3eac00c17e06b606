// The engine stand-in's rules that every job rests on: lifecycle order, Destroy at the end of the frame, WaitForSeconds timing.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EngineTests
    {
        public class Probe : MonoBehaviour
        {
            public static readonly List<string> Log = new List<string>();
            public Mate Partner;
            public string Label;
            void Awake() => Log.Add("Awake");
            void OnEnable() => Log.Add("OnEnable");
            void Start() { Log.Add("Start"); StartCoroutine(Later()); }
            void Update() { if (!Log.Contains("Update")) Log.Add("Update"); }
            void OnDisable() => Log.Add("OnDisable");
            void OnDestroy() => Log.Add("OnDestroy");
            IEnumerator Later() { float t0 = Time.time; yield return new WaitForSeconds(1f); Log.Add("waited " + System.Math.Round(Time.time - t0, 2)); }
        }

        public class Mate : MonoBehaviour { public Probe Owner; }

        [Fact]
        public void LifecycleRunsInUnitysOrder()
        {
            Probe.Log.Clear();
            var go = new GameObject("probe");
            go.SetActive(false);
            var p = go.AddComponent<Probe>();
            Assert.Empty(Probe.Log);
            Assert.NotNull(p.Partner);
            Assert.Equal("Partner", p.Partner.name);
            Assert.Same(p, p.Partner.Owner);
            Assert.Equal("", p.Label);
            go.SetActive(true);
            Assert.Equal(new[] { "Awake", "OnEnable" }, Probe.Log.GetRange(0, 2));
            EngineHost.Frame();
            Assert.Equal(new[] { "Start", "Update" }, Probe.Log.GetRange(Probe.Log.Count - 2, 2).ToArray());
            for (int i = 0; i < 30; i++) EngineHost.Frame();
            Assert.Contains("waited 1", Probe.Log);
            Object.Destroy(go);
            Assert.True(go != null);
            EngineHost.Frame();
            Assert.True(go == null);
            Assert.Equal(new[] { "OnDisable", "OnDestroy" }, Probe.Log.GetRange(Probe.Log.Count - 2, 2).ToArray());
        }

        public class TestPanel : MonoBehaviour
        {
            public const string c_name = "EngineTestPanel";
            public static int Awakes;
            public PanelSlot Slot;
            void Awake() => Awakes++;
        }
        public class PanelSlot : MonoBehaviour { public TestPanel Owner; }

        [Fact]
        public void PlaceholderPrefabIsClonedWithItsReferencesRemapped()
        {
            var prefab = Resources.Load("UI/EngineTestPanel") as GameObject;
            var asset = prefab.GetComponent<TestPanel>();
            Assert.NotNull(asset.Slot);
            Assert.Equal(0, TestPanel.Awakes);
            var clone = Object.Instantiate(prefab);
            var panel = clone.GetComponent<TestPanel>();
            Assert.Equal(1, TestPanel.Awakes);
            Assert.Equal("EngineTestPanel(Clone)", clone.name);
            Assert.True(panel.Slot.transform.IsChildOf(clone.transform));
            Assert.Same(panel, panel.Slot.Owner);
            Assert.Null(GameObject.Find("EngineTestPanel"));
        }
    }
}
