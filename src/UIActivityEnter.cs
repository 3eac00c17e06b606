/*
 * Opens the activity list from a button and, once that list reports success, hides the top-level
 * UI panel this button sits under.
 */
using System;
using UnityEngine;

public class UIActivityEnter : MonoBehaviour {
    public EnterActivityFrom mFrom;
    public int roleId;
    public void OnActivity() {
        UIActivityListPanel.Show(mFrom,roleId,(result) => {
            if (result) {
                UIManager.instance.HidePanel(FindContainerPanel(), true);
            }
        },-1);
    }

    /// <summary>
    /// Walks up to the ancestor directly under UIRoot and cuts its name at the first "(". For
    /// example, "ActivityListPanel(Clone)" gives "ActivityListPanel".
    /// </summary>
    string FindContainerPanel() {
        Transform parent = transform;
        while (parent.parent != UIManager.instance.UIRoot) {
            parent = parent.parent;
        }
        string parentName = parent.name;
        return parentName.Substring(0, parentName.IndexOf("("));
    }
}
