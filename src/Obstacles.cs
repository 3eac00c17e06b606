/*
 * Chooses one obstacle layout and one building group from arrays of variants and manages their
 * lifetime. SetObstacleID turns one-based IDs into indices and starts a coroutine that hides the
 * other variants, waits a frame, then shows the chosen ones. It also sets up their ObstacleGroup
 * and BuildGroupNew. OnDisableObstacle tears both down; when no obstacle group is held, it goes
 * straight to OnPutbackObstaclesObstacleOver, which hides the layout and hands this object to
 * AssetManager.
 */
using UnityEngine;
using System.Collections;

public class Obstacles : MonoBehaviour
{
	public int ID;
    public int buildId;
    public GameObject[] obstacle;
    public GameObject[] build;

    private BuildLoadType buildLoadType;
	private ObstacleGroup obstacleGroup;
    private BuildGroupNew buildGroup;

	public void SetObstacleID(int obstacleId,int buildId,BuildLoadType buildLoadType)
	{
		// An ID of 0 becomes -1, which selects no variant.
		ID = obstacleId - 1;
        this.buildId = buildId - 1;
        this.buildLoadType = buildLoadType;
		StartCoroutine("SetActive");
	}

    IEnumerator SetActive()
    {
		for (int i = 0; i < obstacle.Length; i++)
		{
			// The chosen variant is left alone here, so it is not switched off and straight back
			// on.
			if (obstacle[i] != null && obstacle[i].activeSelf && i != ID)
			{
				obstacle[i].SetActive(false);
			}
		}

        for (int i = 0; i < build.Length; i++)
        {
            if (build[i] != null && build[i].activeSelf && i != buildId)
            {
                build[i].SetActive(false);
            }
        }

		// Waiting one frame separates hiding the old variants from showing the new one.
		yield return null;

		if(ID >= 0 && ID < obstacle.Length && obstacle[ID] != null)
		{
			obstacle[ID].SetActive(true);
			obstacleGroup = obstacle[ID].GetComponent<ObstacleGroup>();
			// Obstacles are shown only in BATTLE state with a player present.
			if(obstacleGroup != null && PlayerControl.self != null && Master.gameState == GameState.BATTLE)
			{
				obstacleGroup.ShowObstacles();
			}
		}

        // 创建建筑
        if (buildId >= 0 && buildId < build.Length && build[buildId] != null)
        {
            build[buildId].SetActive(true);
            buildGroup = build[buildId].GetComponent<BuildGroupNew>();
            if (buildGroup != null)
            {
                // 加载的类型
                buildGroup.Init(buildLoadType);
                // Statically loaded buildings get road baking data, keyed by this object's name
                // and the building index, before being shown.
                if (buildGroup.IsBuildLoadStatic())
                {
                    if (RoadBakingReceiver.Instance != null)
                    {
                        buildGroup.SetRoadBakingData(RoadBakingReceiver.Instance.GetRoadBakingData(transform.name, buildId));
                    }
                    buildGroup.ShowBuild();
                }
            }
        }

		isInDisable = false;

	}




    /// <summary>
    /// Blocks repeated teardown until the next SetActive run clears it at its end.
    /// </summary>
    bool isInDisable = false;
	public void OnDisableObstacle()
	{
		if(!isInDisable)
		{
			isInDisable = true;

			if(buildGroup != null)
			{
				buildGroup.DestroyBuild();
				buildGroup = null;
			}

			if(obstacleGroup != null)
			{
				obstacleGroup.PutbackObstacles();
				obstacleGroup = null;
			}
			else
			{
				OnPutbackObstaclesObstacleOver();
			}
		}
	}

	public void OnPutbackObstaclesObstacleOver()
	{
		if (obstacle != null && ID >= 0 && ID < obstacle.Length && obstacle[ID] != null)
		{
			obstacle[ID].SetActive(false);
		}

		AssetManager.self.addObject(this.gameObject);
	}

    public string GetObstacleName() {
        if(ID >= 0 && ID < obstacle.Length && obstacle[ID] != null) {
            return gameObject.name + obstacle[ID].name;
        }
        return gameObject.name;
    }

    [ContextMenu("HideObstacles")]
	public void HideObstacles()
	{
        for (int i = 0; i < obstacle.Length; i++)
		{
			if (obstacle[i] != null)
			{
				// Every non-null entry must carry an ObstacleGroup; its layout is serialized
				// before it is hidden.
				obstacle[i].GetComponent<ObstacleGroup>().SerializeObstacles();

				obstacle[i].SetActive(false);
			}
		}
	}

    public void HideBuilds()
    {
        for (int i = 0; i < build.Length; i++)
        {
            if (build[i] != null)
            {
                build[i].SetActive(false);
            }
        }
    }

}
