using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's static helpers: panels (the platform's UI path, pooled panels and objects, a yes/no
/// dialog), platform flags, saved times, remote config. The pay and data members are in GameHelperPay.cs.
/// </summary>
public static partial class GameHelper
{
    /// <summary>The TV-box UI variant (panels under "iptvUI/"); this build ships the "currentUI/" panels.</summary>
    public static bool IsIptv = false;
    /// <summary>A telecom operator's channel build.</summary>
    public static bool isOperator = false;
    public static bool IsANDROID { get { return Application.platform == RuntimePlatform.Android; } }
    /// <summary>The runner runs inside the game (its UI side is wired), not on its own.</summary>
    public static bool isGame { get { return PriviVelManager.getInstance().mInf != null; } }

    static string PanelPath(string name)
    {
        return IsIptv ? name.Replace("currentUI/", "iptvUI/") : name;
    }

    public static GameObject ShowPanelCustom(UIManager manager, string name, int z = 0)
    {
        return manager.ShowPanel(PanelPath(name), z);
    }

    public static void HidePanelCustom(UIManager manager, string name, bool destroy = false)
    {
        manager.HidePanel(PanelPath(name), destroy);
    }

    public static GameObject GetPanelCustom(UIManager manager, string name)
    {
        return manager.GetPanel(PanelPath(name));
    }

    // Pooled panels stay under the UI root when hidden and are shown again from there.
    static string s_PoorState = "";

    public static GameObject ShowPanelPoor(UIManager manager, string name, int z = 0)
    {
        return manager.ShowPanel(name, z);
    }

    public static void HidePanelPoor(UIManager manager, string name, bool destroy = false)
    {
        manager.HidePanel(name, destroy);
    }

    /// <summary>Enters a pool state ("GAME" while a match runs).</summary>
    public static void initPoor(UIManager manager, string state)
    {
        s_PoorState = state;
    }

    public static bool isPoorState(UIManager manager, string state)
    {
        return s_PoorState == state;
    }

    static readonly Dictionary<GameObject, Stack<GameObject>> s_Pools = new Dictionary<GameObject, Stack<GameObject>>();

    static Stack<GameObject> Pool(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (!s_Pools.TryGetValue(prefab, out pool)) s_Pools[prefab] = pool = new Stack<GameObject>();
        return pool;
    }

    /// <summary>Fills the pool of a prefab with count hidden copies.</summary>
    public static void initPoor(GameObject prefab, int count)
    {
        Stack<GameObject> pool = Pool(prefab);
        while (pool.Count < count)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab, prefab.transform.parent);
            go.SetActive(false);
            pool.Push(go);
        }
    }

    public static GameObject InstantiateObject(GameObject prefab)
    {
        Stack<GameObject> pool = Pool(prefab);
        while (pool.Count > 0)
        {
            GameObject go = pool.Pop();
            if (go == null) continue;
            go.SetActive(true);
            return go;
        }
        GameObject copy = UnityEngine.Object.Instantiate(prefab, prefab.transform.parent);
        copy.SetActive(true);
        return copy;
    }

    /// <summary>Hides an object and gives it back to its prefab's pool.</summary>
    public static void DestroyObject(GameObject go, GameObject prefab)
    {
        go.SetActive(false);
        Pool(prefab).Push(go);
    }

    /// <summary>A yes/no dialog on top of the UI: its buttons "Confirm" and "Cancel" close it and answer.</summary>
    public static void ShowDialogPanel(UIManager manager, string text, Action<bool> callback)
    {
        GameObject dialog = new GameObject("Dialog");
        dialog.transform.SetParent(manager.UIRoot, false);
        AddText(dialog, "Text", text);
        AddDialogButton(dialog, "Confirm", "确定", true, callback);
        AddDialogButton(dialog, "Cancel", "取消", false, callback);
    }

    static GameObject AddText(GameObject parent, string name, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<Text>().text = text;
        return go;
    }

    static void AddDialogButton(GameObject dialog, string name, string label, bool answer, Action<bool> callback)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(dialog.transform, false);
        AddText(go, "Text", label);
        go.AddComponent<Button>().onClick.AddListener(() =>
        {
            UnityEngine.Object.Destroy(dialog);
            if (callback != null) callback(answer);
        });
    }

    public static bool isOnEnable(MonoBehaviour panel)
    {
        return panel != null && panel.gameObject.activeInHierarchy;
    }

    public static void SetSpriteCustom(Image image, string spriteName)
    {
        ImageUtil.SetSprite(image, spriteName);
    }

    public static void SetSpriteCustom(Button button, string spriteName)
    {
        ImageUtil.SetSprite(button.GetComponent<Image>(), spriteName);
    }

    public static void SetSpriteCustom(Button button, Sprite sprite)
    {
        Image image = button.GetComponent<Image>();
        if (image != null) image.sprite = sprite;
    }

    public static DateTime getTimeByKey(string key, DateTime defaultTime)
    {
        string saved = PlayerUtils.GetString(key, "");
        return string.IsNullOrEmpty(saved) ? defaultTime : TimeManager.ConvertDateTimeFromBinaryString(saved);
    }

    public static void saveTimeByKey(string key, DateTime time)
    {
        PlayerUtils.Save(key, TimeManager.ConvertDateTimeToString(time));
    }

    public static void SetLayer(GameObject go, int layer)
    {
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
    }

    /// <summary>The index-th part of a separated list; past the end, the last part.</summary>
    public static string SplitByIndex(string text, int index, char separator)
    {
        string[] parts = text.Split(separator);
        return parts[Mathf.Clamp(index, 0, parts.Length - 1)];
    }

    /// <summary>A swipe on the panel: to the right calls previous, to the left next.</summary>
    public static void addTouchListener(MonoBehaviour panel, Action previous, Action next)
    {
        SwipeListener listener = panel.gameObject.AddComponent<SwipeListener>();
        listener.previous = previous;
        listener.next = next;
    }

    public class SwipeListener : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public Action previous, next;
        Vector2 m_Start;

        public void OnBeginDrag(PointerEventData data) { m_Start = data.position; }
        public void OnDrag(PointerEventData data) { }
        public void OnEndDrag(PointerEventData data)
        {
            float dx = data.position.x - m_Start.x;
            if (dx > 50f && previous != null) previous();
            else if (dx < -50f && next != null) next();
        }
    }

    /// <summary>Whether the channel offers a video at that place.</summary>
    public static bool HasAdType(int pos)
    {
        return GMGSDKAssist.isAdsOpen(pos);
    }

    public static bool HasAdType(RandomType type)
    {
        return HasAdType((int)type);
    }

    /// <summary>Plays a reward video; onSuccess runs only when it was watched.</summary>
    public static void ShowDomobVideo(DomobVideoPosType pos, CallBack_Void onSuccess)
    {
        GMGSDKAssist.AndroidPlayVideo((int)pos, 0, 0, (bool ok) =>
        {
            if (ok && onSuccess != null) onSuccess();
        });
    }

    public static int GetIntParam(string key, int defaultValue)
    {
        return ServerData.GetIntParam(key, defaultValue);
    }

    public static string GetStringParamNet(string key, string defaultValue)
    {
        return ServerData.GetStringParam(key, defaultValue);
    }
}
