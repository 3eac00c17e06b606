/*
 * Keeps a list of opened panels in the order they were last shown, so the end of the list is the
 * newest. Panels are loaded once and then reused until they are destroyed. ShowPanel moves a panel
 * to the end of the list and to the front of the drawing order. Top and TopIptvPanel walk the list
 * from the end, and Update sends each frame's key to the first enabled IptvPanel they find. Only
 * one tip exists at a time; it is destroyed after two seconds or replaced by the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel stack of the persistent UI root: panels are prefabs loaded from Resources "UI/&lt;name&gt;",
/// instantiated under the root and kept (hidden) until destroyed. The last opened active panel is on
/// top; its depth (z) orders dialogs. The remote's keys go to the top IptvPanel.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last UIManager to wake is the one every caller reaches.
    /// </summary>
    public static UIManager instance;

    /// <summary>
    /// z is only stored and read back by GetTopPanelZ; which panel is on top depends on list order,
    /// not on z.
    /// </summary>
    class Panel { public string name; public GameObject go; public int z; }
    readonly List<Panel> m_Panels = new List<Panel>();
    /// <summary>
    /// The current tip; NewTipRoot destroys it before making a new one.
    /// </summary>
    GameObject m_Tip;
    AudioSource m_Audio;

    public Transform UIRoot { get { return transform; } }
    public new AudioSource audio { get { return m_Audio; } }

    void Awake()
    {
        instance = this;
        m_Audio = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
    }

    Panel Find(string name)
    {
        // Destroyed GameObjects compare equal to null in Unity, so panels destroyed elsewhere are
        // dropped here before any lookup.
        m_Panels.RemoveAll(p => p.go == null);
        return m_Panels.Find(p => p.name == name);
    }

    public GameObject ShowPanel(string name, int z = 0)
    {
        // A panel opened before is reused, even if hidden, and moved to the end of the list below.
        Panel p = Find(name);
        if (p == null)
        {
            GameObject prefab = Resources.Load("UI/" + name) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("UIManager: no panel UI/" + name);
                return null;
            }
            p = new Panel { name = name };
            p.go = (GameObject)Instantiate(prefab, UIRoot, false);
            // Keeps the part after the last '/': "Shop/UIShop" becomes "UIShop". With no '/',
            // LastIndexOf gives -1 and the whole name is kept.
            p.go.name = name.Substring(name.LastIndexOf('/') + 1);
        }
        else
        {
            m_Panels.Remove(p);
        }
        // Each show replaces the depth, so a reopen without z resets it to 0.
        p.z = z;
        m_Panels.Add(p);
        // A later sibling draws over earlier ones, so the shown panel covers the panels opened
        // before it.
        p.go.transform.SetAsLastSibling();
        if (!p.go.activeSelf) p.go.SetActive(true);
        return p.go;
    }

    /// <summary>
    /// A hidden panel stays in the list so the next ShowPanel reuses its instance; only destroy
    /// removes it.
    /// </summary>
    public void HidePanel(string name, bool destroy = false)
    {
        Panel p = Find(name);
        if (p == null) return;
        if (destroy)
        {
            m_Panels.Remove(p);
            Destroy(p.go);
        }
        else if (p.go.activeSelf)
        {
            p.go.SetActive(false);
        }
    }

    /// <summary>The opened panel of that name, shown or hidden; null when never opened or destroyed.</summary>
    public GameObject GetPanel(string name)
    {
        Panel p = Find(name);
        return p == null ? null : p.go;
    }

    /// <summary>The name a panel was opened under, or null.</summary>
    public string GetPanelName(GameObject go)
    {
        Panel p = m_Panels.Find(x => x.go == go);
        return p == null ? null : p.name;
    }

    Panel Top()
    {
        // Hidden panels are skipped, so hiding the top panel makes the next active one below it
        // the top.
        for (int i = m_Panels.Count - 1; i >= 0; i--)
            if (m_Panels[i].go != null && m_Panels[i].go.activeInHierarchy) return m_Panels[i];
        return null;
    }

    public GameObject GetTopPanel()
    {
        Panel p = Top();
        return p == null ? null : p.go;
    }

    /// <summary>
    /// Returns the largest z of any active panel, not the z of the top panel, and never less than
    /// 0. With active panels at z 0 and 500 it returns 500, and a caller adding 500 opens its
    /// dialog at 1000.
    /// </summary>
    public int GetTopPanelZ()
    {
        int z = 0;
        foreach (Panel p in m_Panels)
            if (p.go != null && p.go.activeInHierarchy && p.z > z) z = p.z;
        return z;
    }

    /// <summary>Sets (or raises by) a depth on the NGUI widgets of a transform, with or without its children.</summary>
    public static void SetDepth(int depth, Transform trans, bool add, bool children)
    {
        UIWidget[] widgets = children ? trans.GetComponentsInChildren<UIWidget>(true) : trans.GetComponents<UIWidget>();
        // With add, a widget at depth 10 raised by 5 gets 15; without add, every widget gets the
        // same depth.
        foreach (UIWidget w in widgets) w.depth = add ? w.depth + depth : depth;
    }

    /// <summary>A short message on screen for two seconds.</summary>
    public void showAlertTip(string text)
    {
        NewTip().AddComponent<Text>().text = text;
    }

    /// <summary>A tip with the items "id_count,id_count": each item's name and count.</summary>
    public void ShowAlertPicTip(string items)
    {
        // "101_2,205_1" makes two lines, for item 101 x2 and item 205 x1. A part that is not a
        // number makes int.Parse throw.
        GameObject tip = m_Tip = NewTipRoot();
        foreach (string pair in items.Split(','))
        {
            string[] idCount = pair.Split('_');
            Item item = ItemManager.instance.GetItem(int.Parse(idCount[0]));
            GameObject line = new GameObject("Item");
            line.transform.SetParent(tip.transform, false);
            ImageUtil.SetSprite(line.AddComponent<Image>(), item.spriteName);
            line.AddComponent<Text>().text = item.name + " x" + idCount[1];
        }
    }

    GameObject NewTipRoot()
    {
        if (m_Tip != null) Destroy(m_Tip);
        GameObject tip = new GameObject("Tip");
        tip.transform.SetParent(UIRoot, false);
        // After two seconds the tip is destroyed and m_Tip compares equal to null.
        Destroy(tip, 2f);
        return tip;
    }

    GameObject NewTip()
    {
        m_Tip = NewTipRoot();
        GameObject text = new GameObject("Text");
        text.transform.SetParent(m_Tip.transform, false);
        return text;
    }

    /// <summary>
    /// Panels without an enabled IptvPanel are passed over, so a plain dialog on top does not block
    /// keys to the IptvPanel below it.
    /// </summary>
    IptvPanel TopIptvPanel()
    {
        for (int i = m_Panels.Count - 1; i >= 0; i--)
        {
            GameObject go = m_Panels[i].go;
            if (go == null || !go.activeInHierarchy) continue;
            IptvPanel panel = go.GetComponent<IptvPanel>();
            if (panel != null && panel.enabled) return panel;
        }
        return null;
    }

    void Update()
    {
        IptvPanel panel = TopIptvPanel();
        if (panel == null) return;
        // Only one key is handled per frame, in this order. A press handler that returns false
        // falls back to moving focus, with left and up giving -1. Held keys count only when no key
        // went down this frame.
        if (Input.GetKeyDown(KeyCode.Escape)) panel.Cancel();
        else if (Input.GetKeyDown(KeyCode.LeftArrow)) { if (!panel.OnPressedLeft()) panel.MoveFocus(-1); }
        else if (Input.GetKeyDown(KeyCode.RightArrow)) { if (!panel.OnPressedRight()) panel.MoveFocus(1); }
        else if (Input.GetKeyDown(KeyCode.UpArrow)) { if (!panel.OnPressedUp()) panel.MoveFocus(-1); }
        else if (Input.GetKeyDown(KeyCode.DownArrow)) { if (!panel.OnPressedDown()) panel.MoveFocus(1); }
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) { if (!panel.OnPressedConfirm()) panel.ClickFocus(); }
        else if (Input.GetKey(KeyCode.LeftArrow)) panel.OnHoldLeft();
        else if (Input.GetKey(KeyCode.RightArrow)) panel.OnHoldRight();
        else if (Input.GetKey(KeyCode.Return)) panel.OnHoldConfirm();
    }
}
