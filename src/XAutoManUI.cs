/*
 * Replays its position tween from the start on each enable, and hides its panel by Name on close.
 */
using UnityEngine;
public class XAutoManUI : MonoBehaviour
{
    public const string Name = "XAutomanPanel";
    public TweenPosition tp;
    void OnEnable()
    {
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
