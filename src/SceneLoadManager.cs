/*
 * Builds a theme's road maps from Resources and hands them to AssetManager. LoadLevel instantiates
 * one prefab per frame, then calls OnSceneMapLoaded to show the map. ChangeScene chooses the
 * theme, recycles the previous map and asks AssetManager to swap. isLoading blocks further changes
 * until OnSceneMapLoaded or Reset clears it.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadManager : MonoBehaviour {
    public static SceneLoadManager self;
	AsyncOperation async;

    void Start() {
        self = this;
    }

	public bool startLoading = false;
	public int[] sceneMapNum;

	public void StartLoading(int themeId) {
		startLoading = true;
		StartCoroutine ("LoadLevel", themeId);
	}

	IEnumerator LoadLevel(int themeId) {
        // themeId is 1-based: with themeId 2 and sceneMapNum[1] = 3, it loads scene2/Road_2_1 to
        // Road_2_3.
        for (int i = 1; i <= sceneMapNum[themeId - 1]; i++)
        {
            GameObject res = (GameObject)UnityEngine.Resources.Load("scene" + themeId + "/Road_" + themeId + "_" + i, typeof(GameObject));
            GameObject go = Instantiate(res);
            yield return 1;
            AssetManager.self.addObject(go);
            res = null;
        }
        
        OnSceneMapLoaded();

        UnityEngine.Resources.UnloadUnusedAssets();
        System.GC.Collect();
	}

	bool isLoading = false;

	public void ChangeScene(int themeId) {
		//如果正处于飞行中，则不能切换场景
		if (themeId == 3 && MapManager.Instance.CurThemeId () == 4)
			return;
		
		if (!isLoading && MapManager.Instance.CurThemeId () != themeId) {
            // A PlayFlyTimer of exactly 1 always keeps theme 3.
            if (themeId == 3)
            {
                if (MapManager.Instance.PlayFlyTimer == 0)
                    themeId = 4; //不能播放了，强制变成绕星球
                else if(MapManager.Instance.PlayFlyTimer > 1  && UnityEngine.Random.Range(0, 2) == 1)
                    themeId = 4;//飞机和小陨石绕星球已经播了2，则随机替换成绕星球,50%概率播放绕星球
            }

            isLoading = true;

            MapManager.Instance.RecyclePreMap();
            
            // CurThemeId is read before themeId is assigned, so AssetManager receives the old
            // theme and the new one.
            AssetManager.self.RemoveAndLoadSceneMap(MapManager.Instance.CurThemeId(), themeId);

			MapManager.Instance.themeId = themeId;
		}
	}

	public void OnSceneMapLoaded() {
		startLoading = false;
        isLoading = false;
       
        MapManager.Instance.ShowTranslateMap ();
	}

    public void Reset()
    {
        startLoading = false;
        isLoading = false;
    }
}
