/*
 * Lays a row of pickups along a spline, in the editor and at runtime. Spline points exist either
 * as child Transforms, which are editable and drawn as gizmos, or as saved local positions copied
 * into the required PickupSpawnGroup. ShowSpineController and HideSplineController convert between
 * these two forms. CreateSpawn takes the prefab from SpawnManager's pickups by the group's spawnID
 * and spaces goldNum copies evenly in time along the spline. FixGoldNum chains the steps: clear,
 * show, rescale the count, rebuild, and hide again on success.
 */
using UnityEngine;

[RequireComponent(typeof(PickupSpawnGroup))]
[ExecuteInEditMode]
public class SpawnCreater : MonoBehaviour
{
    [HideInInspector]
    public GameObject goldPrefab;
    public Transform[] splinePoints;
    [HideInInspector]
    public GameObject[] golds;
    public Vector3[] splinePointsPos;

    SpawnSplineController splineController = new SpawnSplineController();
    SpawnSplineInterpolator splineInterpolator = new SpawnSplineInterpolator();

    [HideInInspector]
    public int goldNum = 10;

    [HideInInspector]
    public bool isHideSpline = false;

    [HideInInspector]
    public bool isCreatedGold = false;
    
    // 正常情况下金币数-用于优化
    int normalGoldCount = 0;

    /// <summary>
    /// Scale used by FixGoldNum; 0.5 with goldNum 10 gives 5.
    /// </summary>
    [HowinInspectorLabel("修正金币数比例")]
    public float numpercent = 0.5f;

    void Awake()
    {
        if (splineController == null)
        {
            splineController = new SpawnSplineController();
        }

        if (splineInterpolator == null)
        {
            splineInterpolator = new SpawnSplineInterpolator();
        }

        isHideSpline = false;
        isCreatedGold = false;

        // 设置普通情况下的金币数
        normalGoldCount = goldNum;
	}

    public void SetupSplineController(Transform[] trans)
    {
        splineController.SetupSplineController(trans);
        splinePoints = trans;
    }

    public void HideSplineController()
    {
        if (null != splinePoints)
        {
            // Saves each point's local position before the Transforms are destroyed, so the shape
            // survives hiding and can be rebuilt by ShowSpineController.
            splinePointsPos = new Vector3[splinePoints.Length];
            for (int i = 0; i < splinePoints.Length; ++i)
            {
                splinePointsPos[i] = splinePoints[i].localPosition;
            }

            PickupSpawnGroup psg = GetComponent<PickupSpawnGroup>();
            // The group gets a new array of its own, filled element by element.
            psg.splinePointsPos = new Vector3[splinePointsPos.Length];
            for (int i = 0; i < psg.splinePointsPos.Length; ++i)
            {
                psg.splinePointsPos[i] = splinePointsPos[i];
            }

            ClearSplineController();
        }

        isHideSpline = true;
        splineController.drawGizmos = false;
    }

    public void CreateSpawnCreater()
    {
        PickupSpawnGroup psg = GetComponent<PickupSpawnGroup>();

        // Restores the spline positions from the PickupSpawnGroup and takes the pickup count from
        // the length of its position array.
        splinePointsPos = new Vector3[psg.splinePointsPos.Length];

        for (int i = 0; i < splinePointsPos.Length; ++i)
        {
            splinePointsPos[i] = psg.splinePointsPos[i];
        }

        goldNum = psg.position.Length;
    }

    public void ShowSpineController()
    {

        if (null != splinePointsPos)
        {
            // Builds one child object per saved position, named point_0, point_1 and so on, then
            // hands them to the spline controller.
            splinePoints = new Transform[splinePointsPos.Length];

            for (int i = 0; i < splinePoints.Length; ++i)
            {

                GameObject point = new GameObject();
                point.name = "point_" + i;
                point.transform.parent = transform;
                point.transform.localPosition = splinePointsPos[i];
                point.transform.localRotation = Quaternion.identity;

                splinePoints[i] = point.transform;
            }

            SetupSplineController(splinePoints);
        }
        
        isHideSpline = false;
        splineController.drawGizmos = true;
    }

    public void ClearSplineController()
    {
        splineController.Clear();

        if (null != splinePoints)
        {
            for (int i = 0; i < splinePoints.Length; ++i)
                DestroyImmediate(splinePoints[i].gameObject);
            splinePoints = null;
        }
    }

    public Transform[] GetSplinePoints()
    {
        return splinePoints;
    }

    public bool CreateSpawn()
    {
        int goldId = GetComponent<PickupSpawnGroup>().spawnID;
        // spawnID is 1-based, so ID 3 picks pickups[2]. A zero or negative ID, one past the array,
        // or a null slot leaves goldPrefab null, and CreateSpawn returns false.
        if (null != SpawnManager.Instance &&
            null != SpawnManager.Instance.pickups &&
            goldId <= SpawnManager.Instance.pickups.Length && goldId > 0 &&
            SpawnManager.Instance.pickups[goldId - 1] != null)
        {
            goldPrefab = SpawnManager.Instance.pickups[goldId - 1];
        }
        else
        {
            goldPrefab = null;
        }

        if (goldPrefab != null)
        {
            // 优化
            if (QualityManager.isLow)
                goldNum = Mathf.FloorToInt(normalGoldCount * 0.5f);

            if (goldNum > 0)
            {
                HowinLog.Log(new object[] { "goldNum:" + goldNum});
                golds = new GameObject[goldNum];

                // A single pickup goes at this object's own position and rotation, which also
                // keeps the goldNum - 1 divisor below from being zero.
                if (1 == goldNum)
                {
                    Vector3 pos = transform.position;
                    Quaternion rot = transform.rotation;
                    golds[0] = Instantiate(goldPrefab, pos, rot) as GameObject;
                    golds[0].transform.parent = transform;
                }
                else
                {
                    for (int i = 0; i < goldNum; i++)
                    {
                        // f runs evenly from 0 to 1, so with goldNum 5 the pickups sit at 0, 0.25,
                        // 0.5, 0.75 and 1 of the spline duration. With two or fewer spline
                        // transforms, every pickup stays at this object's position and rotation.
                        float f = i * 1.0f / (goldNum - 1);
                        Vector3 pos = transform.position;
                        Quaternion rot = transform.rotation;

                        if (null != splineController.mTransforms && splineController.mTransforms.Length > 2)
                        {
                            pos = splineController.getPointAtTime(f * splineController.Duration);
                            rot = splineController.GetQuaternionAtTime(f * splineController.Duration);
                        }

                        golds[i] = Instantiate(goldPrefab, pos, rot) as GameObject;
                        golds[i].transform.parent = transform;
                    }
                }

                isCreatedGold = true;
                return true;
            }else
                return false;
        }
        else
        {
            return false;
        }
    }

    public Transform[] GetGolds()
    {
        // Looks up children named Gold1, Gold2 and so on, one name per child; a slot stays null
        // when no child has that name.
        int cnt = transform.childCount;
        Transform[] gold_Trans = new Transform[cnt];

        for (int i = 0; i < cnt; ++i)
        {
            gold_Trans[i] = transform.Find("Gold" + (i + 1));
        }

        return gold_Trans;
    }

    public void ClearSpawns()
    {
        if (null != golds)
        {
            for(int i=0;i<golds.Length;i++)
            if (null != golds[i])
                DestroyImmediate(golds[i].gameObject);
            golds = null;
        }

        // Every remaining child is removed too, including any spline point objects.
        while (transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

        isCreatedGold = false;
    }

    public void Clear()
    {
        if (splinePoints != null)
        {
            for (int i = 0; i < splinePoints.Length; ++i)
                DestroyImmediate(splinePoints[i].gameObject);
            splinePoints = null;
        }

        if (null != splinePointsPos)
            splinePointsPos = null;

        ClearSpawns();
        ClearSplineController();
    }

    void OnDrawGizmos()
    {
        if (isHideSpline)
            return;
        if (splinePoints != null && splinePoints.Length > 0)
        {
            if (splinePoints.Length > 1)
            {
                // The controller is rebuilt from the current points on every gizmo pass, so moving
                // a point in the scene updates the preview at once.
                splineController.SetupSplineController(splinePoints);
                splineController.Setup(true, splineInterpolator);
            }

            float n = goldNum;

            if (goldNum == 1)
            {
                Gizmos.DrawIcon(transform.position, "coin.png", true);
            }
            else if (goldNum > 1)
            {
                // Uses the same spacing as CreateSpawn, drawing a coin icon where each pickup
                // would land.
                for (int i = 0; i < n; i++)
                {
                    float f = i * 1.0f / (n - 1);
                    Vector3 pos = transform.position;

                    if (splinePoints.Length > 1)
                    {
                        pos = splineController.getPointAtTime(f * splineController.Duration);
                    }

                    Gizmos.DrawIcon(pos, "coin.png", true);
                }
            }
            splineController.OnDrawGizmos();
        }
    }

    [ContextMenu("按比例修正金币数")]
    public void FixGoldNum()
    {
        // The count is truncated before anything is cleared: numpercent 0.5 with goldNum 9 gives
        // 4.
        int fixGoldNum = (int)(numpercent * goldNum);
        ClearSpawns();
        ShowSpineController();
        goldNum = fixGoldNum;
        if (splinePoints.Length > 1)
        {
            splineController.Setup(true, splineInterpolator);
        }

        if (CreateSpawn())
        {
            // The points are hidden again only after pickups were created; if creation fails, the
            // spline stays shown.
            HideSplineController();
        }
    }
}
