/*
 * Editor-time tool that swaps named objects under this transform for instances of new prefabs, run
 * as three context-menu steps in this order: find, replace, delete. The find step fills each
 * config's foundTrans list by a depth-first name search. The replace step reads those lists and
 * places a prefab copy at each hit's pose, under a container found or made beneath the hit's
 * nearest ancestor whose name starts with "Road_" or "GUIDE_". It then copies tuning values and
 * box collider settings across. The delete step destroys the listed originals, and the lists are
 * the only state the steps share.
 */
using GameFrame;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ChangeModelTool : MonoBehaviour
{
    /// <summary>
    /// Entries are handled independently, so two entries with the same findName would list, and
    /// replace, the same objects twice.
    /// </summary>
    public ChangeModelConfig[] configs;
    [HowinInspectorLabel("新模型放置父对象名称")]
    public string rootName = "NewTree";

    /// <summary>
    /// Rebuilds every config's list from scratch, so the results of an earlier run are dropped.
    /// Direct children match by name alone, while deeper objects also pass the filters in
    /// ScanGameObject. Matching is exact and case-sensitive, and a parent is listed before its
    /// descendants.
    /// </summary>
    [ContextMenu("查找")]
    public void DoFindGameObject()
    {
        //存储子物体
        for (int i = 0; i < configs.Length; i++)
        {
            configs[i].foundTrans = new List<Transform>();
            foreach (Transform childTrans in transform)
            {
                if (childTrans.name.Equals(configs[i].findName))
                {
                    configs[i].foundTrans.Add(childTrans);
                }
                // Recurses below every direct child, matched or not, so hits at any depth are
                // collected.
                ScanGameObject(i, childTrans);
            }
        }
    }
    /// <summary>
    /// 搜索所有子对象
    /// </summary>
    private void ScanGameObject(int index, Transform trans)
    {
        foreach (Transform childTrans in trans)
        {
            // Below the first level a name match is filtered further: objects named "gunshi" count
            // only when they carry GunMuControll, and any other match is skipped when its parent
            // has the same name, e.g. for tree/tree only the outer tree is added.
            if (childTrans.name.Equals(configs[index].findName))
            {
                if (childTrans.name.Equals("gunshi"))
                {
                    if (childTrans.GetComponent<GunMuControll>() != null)
                    {
                        configs[index].foundTrans.Add(childTrans);
                    }
                }
                else if (childTrans.parent != null && !childTrans.parent.name.Equals(childTrans.name))
                {
                    configs[index].foundTrans.Add(childTrans);
                }
            }

            // Descent continues below matches too, so a matched object's descendants can also be
            // listed.
            ScanGameObject(index, childTrans);
        }
    }

    /// <summary>
    /// Needs DoFindGameObject first, because foundTrans is read as it stands and a null list throws
    /// on Count. Originals are left in place so DoDelete can follow once the copies look right.
    /// Running this twice adds a second copy per object.
    /// </summary>
    [ContextMenu("替换（不删除原对象）")]
    public void DoChangeModel()
    {
        for (int i = 0; i < configs.Length; i++)
        {
            for (int j = 0; j < configs[i].foundTrans.Count; j++)
            {
                // Entries destroyed since the search, for example by DoDelete, compare equal to
                // null in Unity and are skipped.
                if (configs[i].foundTrans[j] == null)
                {
                    continue;
                }
                // Road_ ancestors take precedence, and GUIDE_ is tried only when no Road_ ancestor
                // exists. An object under neither gets no copy.
                Transform rootTrans = FindParent(configs[i].foundTrans[j], "Road_");

                if (rootTrans == null)
                {
                    Debug.LogError("没找到Road_!");
                    rootTrans = FindParent(configs[i].foundTrans[j], "GUIDE_");
                    if (rootTrans == null)
                    {
                        Debug.LogError("没找到GUIDE_!");
                        continue;
                    }
                }

                // Transform.Find with a plain name looks only at direct children, so one container
                // per road is reused by every later copy under it.
                Transform newTransObj = rootTrans.Find(rootName);

                if (newTransObj == null)
                {
                    // An identity local transform makes the container share the road's space.
                    GameObject rootObj = new GameObject(rootName);
                    rootObj.transform.parent = rootTrans;
                    rootObj.transform.localPosition = Vector3.zero;
                    rootObj.transform.localEulerAngles = Vector3.zero;
                    rootObj.transform.localScale = Vector3.one;
                    newTransObj = rootObj.transform;
                }

                GameObject obj = GameObject.Instantiate(configs[i].newModelPrefab);
                // Parenting to the original's parent first means the copied local values reproduce
                // the original's world pose. The later parent assignment keeps world pose, so the
                // copy lands where the original was but sits under the container.
                obj.transform.parent = configs[i].foundTrans[j].parent;

                obj.transform.localPosition = configs[i].foundTrans[j].localPosition;
                obj.transform.localRotation = configs[i].foundTrans[j].localRotation;
                obj.transform.localScale = configs[i].foundTrans[j].localScale;
                obj.transform.parent = newTransObj;
                // Instantiate appends "(Clone)" to the name; stripping it leaves the prefab's own
                // name.
                obj.name = obj.name.Replace("(Clone)", string.Empty);

                // At most one branch runs, chosen by the first component the original has in this
                // order. Each branch copies fields from the original's component to the same
                // component on the copy. The prefab must carry that component, or the assignment
                // throws and ends the run with earlier copies kept. Originals matching no branch
                // get only the pose.
                if (configs[i].findName.Equals("DishuWalk"))
                {
                    // For this name the prefab is expected to carry both MonkeyWalkControl and
                    // SongshukickCtrol, and whichever one the original lacks is removed from the
                    // copy. An original with neither leaves both on the copy, with nothing copied.
                    if (configs[i].foundTrans[j].GetComponent<MonkeyWalkControl>() != null)
                    {
                        MonkeyWalkControl oldCtrl = configs[i].foundTrans[j].GetComponent<MonkeyWalkControl>();
                        MonkeyWalkControl newCtrl = obj.GetComponent<MonkeyWalkControl>();
                        newCtrl.distance = oldCtrl.distance;
                        newCtrl.inScreen = oldCtrl.inScreen;
                        newCtrl.speed = oldCtrl.speed;

                        // A missing collider on the original is only logged, and the copy keeps
                        // the prefab's collider settings. When the original has a collider, the
                        // copy must have one too.
                        BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                        if (oldCollider == null)
                        {
                            Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                        }
                        BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                        if (oldCollider != null)
                        {
                            newCollider.isTrigger = oldCollider.isTrigger;
                            newCollider.center = oldCollider.center;
                            newCollider.size = oldCollider.size;
                        }

                        SongshukickCtrol newCtrol = obj.GetComponent<SongshukickCtrol>();
                        // DestroyImmediate is used because the tool runs outside play mode, where
                        // Destroy is not allowed.
                        DestroyImmediate(newCtrol);
                    }
                    else if (configs[i].foundTrans[j].GetComponent<SongshukickCtrol>() != null)
                    {
                        SongshukickCtrol oldCtrl = configs[i].foundTrans[j].GetComponent<SongshukickCtrol>();
                        SongshukickCtrol newCtrl = obj.GetComponent<SongshukickCtrol>();
                        newCtrl.distance = oldCtrl.distance;
                        newCtrl.isRoll = oldCtrl.isRoll;
                        newCtrl.speed = oldCtrl.speed;

                        BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                        if (oldCollider == null)
                        {
                            Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                        }
                        BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                        if (oldCollider != null)
                        {
                            newCollider.isTrigger = oldCollider.isTrigger;
                            newCollider.center = oldCollider.center;
                            newCollider.size = oldCollider.size;
                        }

                        MonkeyWalkControl newCtrol = obj.GetComponent<MonkeyWalkControl>();
                        DestroyImmediate(newCtrol);
                    }
                }
                else if (configs[i].foundTrans[j].GetComponent<MonkeyWalkControl>() != null)
                {
                    MonkeyWalkControl oldCtrl = configs[i].foundTrans[j].GetComponent<MonkeyWalkControl>();
                    MonkeyWalkControl newCtrl = obj.GetComponent<MonkeyWalkControl>();
                    newCtrl.distance = oldCtrl.distance;
                    newCtrl.inScreen = oldCtrl.inScreen;
                    newCtrl.speed = oldCtrl.speed;

                    BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }
                }
                else if (configs[i].foundTrans[j].GetComponent<SongshukickCtrol>() != null)
                {
                    SongshukickCtrol oldCtrl = configs[i].foundTrans[j].GetComponent<SongshukickCtrol>();
                    SongshukickCtrol newCtrl = obj.GetComponent<SongshukickCtrol>();
                    newCtrl.distance = oldCtrl.distance;
                    newCtrl.isRoll = oldCtrl.isRoll;
                    newCtrl.speed = oldCtrl.speed;

                    BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }
                }
                else if (configs[i].foundTrans[j].GetComponent<MoveObstacleCtrol>() != null)
                {
                    MoveObstacleCtrol oldCtrl = configs[i].foundTrans[j].GetComponent<MoveObstacleCtrol>();
                    MoveObstacleCtrol newCtrl = obj.GetComponent<MoveObstacleCtrol>();
                    newCtrl.distance = oldCtrl.distance;
                    newCtrl.speed = oldCtrl.speed;

                    BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }
                }
                else if (configs[i].foundTrans[j].GetComponent<TigerControl>() != null)
                {
                    TigerControl oldCtrl = configs[i].foundTrans[j].GetComponent<TigerControl>();
                    TigerControl newCtrl = obj.GetComponent<TigerControl>();
                    newCtrl.distance = oldCtrl.distance;
                    newCtrl.speed = oldCtrl.speed;

                    BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }
                }
                else if (configs[i].foundTrans[j].GetComponent<TigerControl1>() != null)
                {
                    TigerControl1 oldCtrl = configs[i].foundTrans[j].GetComponent<TigerControl1>();
                    TigerControl1 newCtrl = obj.GetComponent<TigerControl1>();
                    newCtrl.distance = oldCtrl.distance;
                    newCtrl.speed = oldCtrl.speed;

                    BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }
                }
                else if (configs[i].foundTrans[j].GetComponent<GunMuControll>() != null)
                {
                    GunMuControll oldCtrl = configs[i].foundTrans[j].GetComponent<GunMuControll>();
                    GunMuControll newCtrl = obj.GetComponent<GunMuControll>();
                    newCtrl.distance = oldCtrl.distance;
                    newCtrl.animName = oldCtrl.animName;
                    newCtrl.speed = oldCtrl.speed;

                    BoxCollider oldCollider = configs[i].foundTrans[j].GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = obj.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }
                }
                else if (configs[i].foundTrans[j].GetComponentInChildren<MonkeyJump>() != null)
                {
                    // GetComponentInChildren checks the object itself and then its descendants, so
                    // here the collider is read from whichever object holds MonkeyJump, not from
                    // the found root.
                    MonkeyJump oldCtrl = configs[i].foundTrans[j].GetComponentInChildren<MonkeyJump>();
                    MonkeyJump newCtrl = obj.GetComponentInChildren<MonkeyJump>();
                    newCtrl.forwardSpeed = oldCtrl.forwardSpeed;
                    newCtrl.gravity = oldCtrl.gravity;
                    newCtrl.upSpeed = oldCtrl.upSpeed;
                    newCtrl.action = oldCtrl.action;

                    BoxCollider oldCollider = oldCtrl.gameObject.GetComponent<BoxCollider>();
                    if (oldCollider == null)
                    {
                        Debug.Log(configs[i].foundTrans[j].name + "碰撞盒没找到！");
                    }
                    BoxCollider newCollider = newCtrl.gameObject.GetComponent<BoxCollider>();
                    if (oldCollider != null)
                    {
                        newCollider.isTrigger = oldCollider.isTrigger;
                        newCollider.center = oldCollider.center;
                        newCollider.size = oldCollider.size;
                    }

                    // This branch also requires a StartMonkeyJump with a box collider on both
                    // original and copy; none of these is null-checked, so a missing one throws.
                    StartMonkeyJump oldCtrl2 = configs[i].foundTrans[j].GetComponentInChildren<StartMonkeyJump>();
                    StartMonkeyJump newCtrl2 = obj.GetComponentInChildren<StartMonkeyJump>();
                    newCtrl2.gravity = oldCtrl2.gravity;
                    newCtrl2.upSpeed = oldCtrl2.upSpeed;
                    oldCollider = oldCtrl2.gameObject.GetComponent<BoxCollider>();
                    newCollider = newCtrl2.gameObject.GetComponent<BoxCollider>();
                    newCollider.isTrigger = oldCollider.isTrigger;
                    newCollider.center = oldCollider.center;
                    newCollider.size = oldCollider.size;
                }
            }
        }
    }

    /// <summary>
    /// Walks up from the parent, never testing trans itself, and returns the nearest ancestor whose
    /// name starts with the prefix. For example, for Road_2/Props/tree with prefix "Road_" it
    /// returns Road_2. It returns null on reaching the scene root.
    /// </summary>
    public Transform FindParent(Transform trans, string parentStartName)
    {
        if (trans.parent == null)
        {
            return null;
        }
        if (trans.parent.name.StartsWith(parentStartName))
        {
            return trans.parent;
        }
        return FindParent(trans.parent, parentStartName);
    }

    /// <summary>
    /// Destroys every listed original immediately, so run it after DoChangeModel. Afterwards the
    /// lists hold only destroyed entries, and replacing again does nothing. Destroying an object
    /// also removes its descendants, so a listed child of an earlier entry is then null and
    /// skipped.
    /// </summary>
    [ContextMenu("删除原对象")]
    public void DoDelete()
    {
        for (int i = 0; i < configs.Length; i++)
        {
            for (int j = 0; j < configs[i].foundTrans.Count; j++)
            {
                if (configs[i].foundTrans[j] != null)
                {
                    DestroyImmediate(configs[i].foundTrans[j].gameObject);
                }
            }
        }
    }
}

[System.Serializable]
public class ChangeModelConfig
{
    /// <summary>
    /// Exact, case-sensitive name; "DishuWalk" and "gunshi" get special handling in the replace and
    /// search steps.
    /// </summary>
    [HowinInspectorLabel("要替换的对象名")]
    public string findName;
    [HowinInspectorLabel("新的预制体")]
    public GameObject newModelPrefab;
    /// <summary>
    /// Filled by DoFindGameObject and read by DoChangeModel and DoDelete. Being public, Unity
    /// serializes it and shows it in the Inspector.
    /// </summary>
    public List<Transform> foundTrans;
}
