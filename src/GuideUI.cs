/*
 * Displays one gesture hint panel at a time. Show opens the panel at depth 0, and Refresh hides
 * all six hint objects and activates the one matching the gesture. Show then records the gesture
 * in currentGuideGuide. HidePage hides every hint before closing the panel.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour {
    public GameObject upPanel;
    public GameObject downPanel;
    public GameObject leftPanel;
    public GameObject rightPanel;
    public GameObject clickPanel;
    public GameObject pressPanel;
    /// <summary>
    /// Holds the last hint object activated by a Show* method; it keeps that reference even after
    /// Refresh or HidePage deactivate it.
    /// </summary>
    private GameObject cur;
    public static GuideUI instance;
    public Gesture currentGuideGuide;
    private int type = 0;
    private int path = 0;
    void Awake()
    {
        instance = this;
    }
    public void SetData(int _type,int _path)
    {
        type = _type;
        path = _path;
    }
    public static void Show(Gesture id)
    {
        GameHelper.ShowPanelCustom(UIManager.instance,"currentUI/GuideUI",0);
        instance.Refresh(id);
        // The gesture is stored after Refresh, so during Refresh currentGuideGuide still holds the
        // previous gesture.
        instance.SetGestureID(id);
    } 
    private void SetGestureID(Gesture id)
    {
        currentGuideGuide = id;
    }
    /// <summary>
    /// Deactivating all six first means only the newest gesture's panel stays visible. Helmet, and
    /// any gesture without a case, leaves all of them hidden.
    /// </summary>
    public void Refresh(Gesture id)
    {
        StopAllCoroutines();
        upPanel.SetActive(false);
        downPanel.SetActive(false);
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
        clickPanel.SetActive(false);
        pressPanel.SetActive(false);
        switch (id)
        {
        case Gesture.left:
            ShowLeft();
            break;
        case Gesture.right:
            ShowRight();
            break;
        case Gesture.up:
            ShowUp();
            break;
        case Gesture.down:
            ShowDown();
            break;
        case Gesture.Helmet:
            break;
        case Gesture.click:
            ShowClick();
            break;
        case Gesture.Press:
            ShowPress();
            break;
        }
    }
    public void ShowUp()
    {
        cur = upPanel;
        cur.SetActive(true);
    }
    public void ShowDown()
    {
        cur = downPanel;
        cur.SetActive(true);
    }
    public void ShowLeft()
    {
        cur = leftPanel;
        cur.SetActive(true);
    }
    public void ShowRight()
    {
        cur = rightPanel;
        cur.SetActive(true);
    }
    public void ShowClick()
    {
        cur = clickPanel;
        cur.SetActive(true);
    }
    public void ShowPress()
    {
        cur = pressPanel;
        cur.SetActive(true);
    }
    public void HidePage()
    {
        StopAllCoroutines();
        upPanel.SetActive(false);
        downPanel.SetActive(false);
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
        clickPanel.SetActive(false);
        pressPanel.SetActive(false);
        // Closes with false as the second argument, the same form AlertDialogUI uses when it
        // closes.
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GuideUI", false);
    }
}
