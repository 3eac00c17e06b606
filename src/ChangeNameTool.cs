/*
 * Edit-mode tool that walks the whole hierarchy under this object, collects descendants named
 * findName into each config's list, and later renames every collected object to newName. Find has
 * to run first, because the rename command reads only the stored lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Same search rules as ChangeModelTool, but matches are renamed in place.
/// </summary>
[ExecuteInEditMode]
public class ChangeNameTool : MonoBehaviour
{
    public ChangeNameConfig[] configs;

    [ContextMenu("查找")]
    public void DoFindGameObject()
    {
        for (int i = 0; i < configs.Length; i++)
        {
            // Each Find replaces this config's list, so earlier results are dropped.
            configs[i].foundTrans = new List<Transform>();
            foreach (Transform childTrans in transform)
            {
                // Direct children match on name alone, and recursion continues whether or not they
                // matched.
                if (childTrans.name.Equals(configs[i].findName))
                {
                    configs[i].foundTrans.Add(childTrans);
                }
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
            if (childTrans.name.Equals(configs[index].findName))
            {
                // A match whose parent has the same name is skipped, so only the outer object of a
                // nested same-named pair is renamed.
                if (childTrans.parent != null && !childTrans.parent.name.Equals(childTrans.name))
                {
                    configs[index].foundTrans.Add(childTrans);
                }
            }

            ScanGameObject(index, childTrans);
        }
    }

    /// <summary>
    /// Uses the lists from the last Find. After renaming, a new Find with the old name no longer
    /// matches these objects.
    /// </summary>
    [ContextMenu("替换")]
    public void DoChangeName()
    {
        for (int i = 0; i < configs.Length; i++)
        {
            for (int j = 0; j < configs[i].foundTrans.Count; j++)
            {
                configs[i].foundTrans[j].name = configs[i].newName;
            }
        }
    }

    /// <summary>
    /// Walks up by recursion starting at the parent; the object itself is never tested.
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
}

[System.Serializable]
public class ChangeNameConfig
{
    [HowinInspectorLabel("要替换的对象名")]
    public string findName;
    [HowinInspectorLabel("新的名字")]
    public string newName;
    public List<Transform> foundTrans;
}
