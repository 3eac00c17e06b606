/*
 * Instantiates map prefabs from mapList at world position (1000,0,0). CreateMap makes one prefab
 * by index. LoadMap makes each one in turn, waits a frame before registering it with AssetManager,
 * and notifies SceneLoadManager once all are done.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelAsset : MonoBehaviour {

   public GameObject [] mapList;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public GameObject CreateMap(int mapId)
    {
        GameObject map = null;
        map = (GameObject)GameObject.Instantiate(mapList[mapId], new Vector3(1000, 0, 0), Quaternion.identity);     
        return map;
    }
    IEnumerator LoadMap()
    {
		GameObject map = null;
		for (int i =0 ;i< mapList.Length;i++){
			map = (GameObject)GameObject.Instantiate(mapList[i], new Vector3(1000, 0, 0), Quaternion.identity);
			
			yield return 1;
			
			AssetManager.self.addObject(map);
		}

		SceneLoadManager.self.OnSceneMapLoaded();
		
    }
}
