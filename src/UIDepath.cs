/*
 * Sets draw order once in Start. With isUI it ensures a Canvas exists with override sorting at
 * order. Otherwise it assigns order to every Renderer on this object and its children.
 */
using UnityEngine;

public class UIDepath : MonoBehaviour {
    public int order = 0;
    public bool isUI = true;

    // Use this for initialization
    void Start () {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] rans = GetComponentsInChildren<Renderer>();
            foreach (Renderer ran in rans)
            {
                ran.sortingOrder = order;
            }
        }

    }

}
