using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the TV-box panels. UIManager hands the remote's keys to the top one: Escape is Cancel,
/// the arrows move the focus between its buttons and Return taps the focused one, unless the
/// panel's OnPressed override returns true.
/// </summary>
public class IptvPanel : MonoBehaviour
{
    Button m_Focused;

    public virtual void OnEnable()
    {
        FindAllButtons();
    }

    public virtual void OnDisable()
    {
    }

    /// <summary>The remote's back key: closes the panel.</summary>
    public virtual void Cancel()
    {
        string name = UIManager.instance.GetPanelName(gameObject);
        if (name != null) UIManager.instance.HidePanel(name);
        else gameObject.SetActive(false);
    }

    public virtual bool OnPressedLeft() { return false; }
    public virtual bool OnPressedRight() { return false; }
    public virtual bool OnPressedUp() { return false; }
    public virtual bool OnPressedDown() { return false; }
    public virtual bool OnPressedConfirm() { return false; }
    public virtual void OnHoldLeft() { }
    public virtual void OnHoldRight() { }
    public virtual void OnHoldConfirm() { }

    List<Button> Buttons()
    {
        List<Button> list = new List<Button>();
        foreach (Button b in GetComponentsInChildren<Button>())
            if (b.interactable) list.Add(b);
        return list;
    }

    /// <summary>Puts the focus on the first active button.</summary>
    public void FindAllButtons()
    {
        List<Button> list = Buttons();
        Focus(list.Count > 0 ? list[0] : null);
    }

    public void MoveFocus(int step)
    {
        List<Button> list = Buttons();
        if (list.Count == 0) return;
        int i = list.IndexOf(m_Focused);
        Focus(list[i < 0 ? 0 : (i + step + list.Count) % list.Count]);
    }

    public void ClickFocus()
    {
        if (m_Focused == null || !m_Focused.isActiveAndEnabled) MoveFocus(0);
        if (m_Focused != null) m_Focused.onClick.Invoke();
    }

    void Focus(Button b)
    {
        m_Focused = b;
        if (b != null) b.Select();
    }
}
